/*
 * Places a stream of walls, moving walls, collectibles and perks ahead of instancePoint as it
 * advances. Each kind of object lives in a fixed array that is reused round-robin through its own
 * counter. Each placed object is reset through its component before it is moved. Update lays out
 * three starting walls once, then spawns again each time instancePoint has moved six units past
 * the previous spawn. RandomY supplies the height shared through randomY, and the score copied
 * each frame from LevelManagerController decides when moving walls can appear.
 */
using System;
using UnityEngine;

public class InstantiationManager : MonoBehaviour
{
    public GameObject uninstancePoint;
    public GameObject mainCamera;
    public Vector3 lastInstance;
    public GameObject instancePoint;
    public GameObject instancePointTop;
    public GameObject instancePointBottom;
    public int randomY;
    public int lastRandomY;
    public bool higher = true;
    public bool WallType = false;
    public bool collectible = false;
    public Color[] colorsGradient;

    public int poolingCounterMoving;
    public int poolingCounter;
    public int poolingCounterCollectible;
    public int poolingCounterPerk;

    public GameObject [] MovingWall;
    public GameObject [] Wall;
    public GameObject [] Collectible;
    public GameObject [] Perk;

    public bool perk = false;
    public int score;
    public bool start = false;

    public LevelManagerController theLevelManager;
    // Start is called before the first frame update
    void Start()
    {
       start = true;
       theLevelManager = FindObjectOfType<LevelManagerController>();
       // Starting at -2 with higher set makes the first RandomY call turn downward, so the first
       // accepted height is below -2.
       lastRandomY = -2;
       lastInstance = instancePoint.transform.position;
    }


 

    // Update is called once per frame
    void Update()
    {

        if(start == true){

            RandomY();
            RandomY();

            Wall[0].GetComponent<WallReset>().Reset();
            // The two RandomY calls above advance the zigzag first. The three opening walls then
            // sit at x 3, x 8 and instancePoint's x, each at a fresh height.
            Wall[0].transform.position = new Vector3(3f,randomY,instancePoint.transform.position.z);
            RandomY();

            Wall[1].GetComponent<WallReset>().Reset();
            Wall[1].transform.position = new Vector3(8f,randomY,instancePoint.transform.position.z);
            RandomY();

            Wall[2].GetComponent<WallReset>().Reset();
            Wall[2].transform.position = new Vector3(instancePoint.transform.position.x,randomY,instancePoint.transform.position.z);

            // Wall[0] to Wall[2] are already placed, so the next pooled static wall is Wall[3].
            poolingCounter = 3;
            start = false;
         

        }

        score = theLevelManager.score;


        // Spawning is driven by distance, not time: a new set is placed only once instancePoint is
        // at least 6 units to the right of the last spawn position.
        if(instancePoint.transform.position.x-lastInstance.x >= 6f){

            RandomY();

            perk = UnityEngine.Random.value > 0.9;

             // This gives about a 20% chance each of a moving wall and a collectible, and a 10%
             // chance of a perk.
             WallType = UnityEngine.Random.value > 0.8;
             collectible = UnityEngine.Random.value > 0.8;
             perk = UnityEngine.Random.value > 0.9;

             print("perk");

             // The spawn position is recorded before pooling, so the next 6-unit gap is measured
             // from here.
             lastInstance = instancePoint.transform.position;
             PoolingInstance(WallType);

             // When a collectible and a perk both come up, only the perk is placed.
             if(collectible == true && perk == true){

                 PoolingPerk();
             }else{

                 if(perk == true){
                    PoolingPerk();
                 }

                   if(collectible == true){
                    PoolingCollectible();
                 }

             }
            
        }
        
    }

    /// <summary>
    /// Picks the next wall height so that heights zigzag, alternating above and below the previous
    /// accepted value. Rejected draws simply recurse until one fits.
    /// </summary>
    public void RandomY(){

        randomY = UnityEngine.Random.Range(-2,-8);

        // C# remainder keeps the sign, so an odd negative draw gives -1 and is moved one lower.
        // For example, -5 becomes -6, which keeps heights even.
        if(randomY%2 == -1){
            randomY -= 1;
        }

        // Trace with lastRandomY -4 and higher true: a draw of -6 is below the last value and is
        // rejected, and a draw of -2 is accepted. Then higher becomes false, so the next height
        // must be lower than -2. At the bounds -2 and -8 the direction is flipped before drawing
        // again.
        if(randomY == lastRandomY){

            RandomY();

        }else

        if(higher && lastRandomY == -2){

            higher = false;

            RandomY();
        }else

        if( higher == false && lastRandomY == -8){

            higher = true;

            RandomY();

        }else

        if(higher == true && lastRandomY > randomY || higher == false && lastRandomY < randomY){

            RandomY();

        }else

        if(higher == true && lastRandomY < randomY || higher == false && lastRandomY > randomY){

            // Only an accepted height updates lastRandomY and flips the direction.
            higher = !higher;
            lastRandomY = randomY;
        }
            
        
    }

    

    /// <summary>
    /// Moving walls are used only when score is at least 20 and the WallType field is set.
    /// Otherwise a static wall is placed at instancePoint's x and the current randomY.
    /// </summary>
    public void PoolingInstance(bool wallType){

        if(score >= 20 && WallType == true){

            // The counter wraps after index 6, so seven entries of each wall array are cycled.
            if(poolingCounterMoving > 6){
                poolingCounterMoving = 0;
            }

            MovingWall[poolingCounterMoving].GetComponent<WallReset>().Reset();
            MovingWall[poolingCounterMoving].transform.position = new Vector3 (instancePoint.transform.position.x,randomY,instancePoint.transform.position.z);
            // A moving wall gets both resets, the shared WallReset one and its own MovingWall
            // state, after being moved.
            MovingWall[poolingCounterMoving].GetComponent<MovingWall>().Reset();
            poolingCounterMoving++;

        }else{

            if(poolingCounter > 6){
                poolingCounter = 0;
            }

            Wall[poolingCounter].GetComponent<WallReset>().Reset();
            Wall[poolingCounter].transform.position = new Vector3 (instancePoint.transform.position.x,randomY,instancePoint.transform.position.z);
            poolingCounter++;

        }

    }

    public void PoolingCollectible(){

        // Wraps after index 5, so six collectibles are cycled.
        if(poolingCounterCollectible > 5){
            poolingCounterCollectible = 0;
        }

        Collectible[poolingCounterCollectible].GetComponent<Colectible>().Reset();
        // Collectibles sit 2.5 units ahead of the wall. The random y is also written into randomY,
        // and RandomY does not read randomY before overwriting it, so the wall zigzag still
        // follows lastRandomY.
        Collectible[poolingCounterCollectible].transform.position = new Vector3 (instancePoint.transform.position.x+2.5f, randomY = UnityEngine.Random.Range(4,-4),instancePoint.transform.position.z);
        poolingCounterCollectible++;

    } 

    public void PoolingPerk(){

        // Wraps after index 2, so three perk objects are cycled.
        if(poolingCounterPerk > 2){
            poolingCounterPerk = 0;
        }

        Perk[poolingCounterPerk].GetComponent<SlowMotionPerk>().Reset();
        Perk[poolingCounterPerk].transform.position = new Vector3 (instancePoint.transform.position.x+2.5f, randomY = UnityEngine.Random.Range(4,-4),instancePoint.transform.position.z);
        poolingCounterPerk++;

    } 
}
