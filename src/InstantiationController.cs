/*
 * Places the level ahead of the player by moving pre-made objects instead of creating new ones.
 * Each frame, Update measures how far instancePoint has moved along x since each kind of object
 * was last placed, and past a fixed distance it reuses walls, coins, perks, traps or backdrop
 * tiles. Every pool is a fixed array walked by its own counter, which wraps to zero, so the oldest
 * object is moved forward again. RandomY picks each wall height in a zigzag, and the wall just
 * placed is kept in lastWall so a falling trap spawned in the same step can be linked to it.
 */
using UnityEngine;

public class InstantiationController : MonoBehaviour
{
    public GameObject uninstancePoint; // ponto de destruicao
    public GameObject mainCamera; //camera do player
    /// <summary>
    /// Set to instancePoint's position whenever a wall is placed; the x distance from here decides
    /// when the next wall is due.
    /// </summary>
    public Vector3 lastInstance; //posicao da ultima instanciacao
    public Vector3 lastInstanceBackground; //pose da ultima inst do Background
    public Vector3 lastInstanceTopBottom;
    public GameObject instancePoint; //ponto de instanciação dos obstaculos
    public GameObject instancePointTop;
    public GameObject instancePointBottom;
    /// <summary>
    /// Height just drawn by RandomY; lastRandomY holds the last accepted wall height that new draws
    /// are compared against.
    /// </summary>
    public int randomY; //posicao y aleatoria dos obstaculos
    public int lastRandomY; //ultima posicao y aleatoria dos obstaculos
    /// <summary>
    /// Direction the next wall height must move: true means above lastRandomY (less negative),
    /// false means below; flipped after each accepted height.
    /// </summary>
    public bool higher = true;
    public bool WallType;
    public bool collectible;
    public bool fallingTrap;
    public bool perk;
    public GameObject lastWall;

    public Color[] colorsGradient;

    public float perkChoice;

    public int poolingCounterMoving;
    public int poolingCounter;
    public int poolingCounterCollectible;
    public int poolingCounterPerkSlowMo;
    public int poolingCounterPerkStick;
    public int poolingCounterPerkDoubleScore;
    public int poolingCounterFallingTrap;
    public int poolingCounterBackground;
    public int poolingCounterTopBottom;

    public GameObject[] background; //nuvem e bg no mesmo poooling
    public GameObject[] MovingWall;
    public GameObject[] Wall; //paredes
    public GameObject[] Collectible; //Moedas
    public GameObject[] PerkSlowMo; //SlowMo
    public GameObject[] PerkStick;
    public GameObject[] PerkDoubleScore;
    public GameObject[] FallingTrap;
    public GameObject[] Top; //para o background
    public GameObject[] Bottom;

    public int score;
    public bool start;
    public LevelManagerController theLevelManager;
    // Start is called before the first frame update
    void Start()
    {
        start = true;
        theLevelManager = FindObjectOfType<LevelManagerController>();

        // Starting at the top height while higher is true makes the first RandomY call flip higher
        // to false and draw a lower height.
        lastRandomY = -2;
        lastInstance = instancePoint.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // start is only true until the first Update ends, so this layout runs once; the first
        // RandomY result is never used for a wall and only advances lastRandomY and higher.
        if (start)
        {
            RandomY();
            RandomY();
            Wall[0].GetComponent<WallReset>().Reset();
            Wall[0].transform.position = new Vector3(4, randomY, instancePoint.transform.position.z);

            RandomY();
            Wall[1].GetComponent<WallReset>().Reset();
            Wall[1].transform.position = new Vector3(10, randomY, instancePoint.transform.position.z);

            RandomY();
            Wall[2].GetComponent<WallReset>().Reset();
            Wall[2].transform.position = new Vector3(16, randomY, instancePoint.transform.position.z);

            // Walls sit at x 4, 10 and 16, six apart like later spawns; the spacing check now
            // counts from the third wall, and the next Wall taken from the pool is index 3.
            lastInstance = Wall[2].transform.position;
            poolingCounter = 3;

            background[0].transform.position = instancePoint.transform.position;
            lastInstanceBackground = instancePoint.transform.position;
            // Tile 0 is placed here, so the first PoolingBackground call uses tile 1.
            poolingCounterBackground++;

            PoolingTopBottom();
            start = false;
        }

        // Copied each frame for PoolingInstance, which allows moving walls only from a score of
        // 20.
        score = theLevelManager.score;


        // Backdrop tiles follow every 48.8 units of travel, top and bottom pieces every 36.4,
        // walls every 6.
        if (instancePoint.transform.position.x - lastInstanceBackground.x >= 48.8)
        {
            PoolingBackground();
        }

        if (instancePoint.transform.position.x - lastInstanceTopBottom.x >= 36.4)
        {
            PoolingTopBottom();
        }

        if (instancePoint.transform.position.x - lastInstance.x >= 6)
        {
            // lastRandomY is read before RandomY updates it, so no trap is spawned in the step
            // after a wall at the top height -2; otherwise a trap has a one in ten chance.
            if (lastRandomY == -2)
            {
                fallingTrap = false;
            }
            else
            {
                fallingTrap = Random.value > 0.9;
            }

            RandomY();
            WallType = Random.value > 0.8;
            collectible = Random.value > 0.8;
            perk = Random.value > 0.9;
            lastInstance = instancePoint.transform.position;

            PoolingInstance(WallType);

            // The condition reduces to perk alone, so a perk replaces a coin when both are drawn;
            // perkChoice picks slow motion below 0.33, double score from 0.33 to 0.66 and stick
            // from 0.66, and these ranges never overlap.
            if (collectible && perk || perk)
            {
                perkChoice = Random.value;

                if (perkChoice >= 0.33 && perkChoice < 0.66)
                {
                    PoolingPerkDoubleScore();
                }

                if (perkChoice < 0.33)
                {
                    PoolingPerkSlowMo();
                }

                if (perkChoice >= 0.66)
                {
                    PoolingPerkStick();
                }

            }
            else if (collectible)
            {
                PoolingCollectible();
            }

            if (fallingTrap)
            {
                PoolingFallingTrap();
            }

        }
    }

    public void RandomY() //gera o Y de forma compativel ao pulo
    {
        randomY = Random.Range(-2, -8);

        // Odd negative numbers give -1 here, so for example -5 becomes -6, which leaves only even
        // heights.
        if (randomY % 2 == -1)
        {
            randomY--;
        }

        // Each rejected draw calls RandomY again until one passes. Example: lastRandomY is -6 and
        // higher is true; -8 is rejected, -4 is accepted, lastRandomY becomes -4 and higher
        // becomes false, so the next wall must be lower.
        if(randomY == lastRandomY)
        {
            RandomY();
        }
        else if (higher && lastRandomY == -2)
        {
            higher = false;
            RandomY();
        }
        else if (!higher && lastRandomY == -8)
        {
            higher = true;
            RandomY();
        }
        else if ((higher && lastRandomY > randomY) || (!higher && lastRandomY < randomY))
        {
            RandomY();
        }
        else if ((higher && lastRandomY < randomY) || (!higher && lastRandomY > randomY))
        {
            higher = !higher;
            lastRandomY = randomY;
        }
    }


    public void PoolingInstance(bool wallType) //instancia movingWall ou Wall 
    {
        // Until the score reaches 20, every spawn is a plain Wall, whatever was drawn.
        if (score >= 20 && WallType)
        {
            // Counters are checked before use, so indices run 0 to 6 and seven objects are cycled
            // per pool.
            if (poolingCounterMoving > 6)
            {
                poolingCounterMoving = 0;
            }
            MovingWall[poolingCounterMoving].GetComponent<WallReset>().Reset();
            MovingWall[poolingCounterMoving].transform.position = new Vector3(instancePoint.transform.position.x, randomY, instancePoint.transform.position.z);
            MovingWall[poolingCounterMoving].GetComponent<MovingWall>().Reset();

            // Kept so that a falling trap placed later in the same Update can be linked to this
            // wall.
            lastWall = MovingWall[poolingCounterMoving];
            poolingCounterMoving++;
        }
        else
        {
            if (poolingCounter > 6)
            {
                poolingCounter = 0;
            }

            Wall[poolingCounter].GetComponent<WallReset>().Reset();
            Wall[poolingCounter].transform.position = new Vector3(instancePoint.transform.position.x, randomY, instancePoint.transform.position.z);
            lastWall = Wall[poolingCounter];
            poolingCounter++;
        }
    }

    public void PoolingCollectible()
    {
        // Indices run 0 to 5, so six coins are cycled.
        if (poolingCounterCollectible > 5)
        {
            poolingCounterCollectible = 0;
        }
        Collectible[poolingCounterCollectible].GetComponent<Colectible>().Reset();
        // x + 3 puts the coin halfway to the next wall six units on; the inline assignment
        // overwrites randomY, but the next wall height does not depend on it because RandomY draws
        // afresh against lastRandomY.
        Collectible[poolingCounterCollectible].transform.position = new Vector3(instancePoint.transform.position.x + 3, randomY = Random.Range(4, -4), instancePoint.transform.position.z);
        poolingCounterCollectible++;
    }

    public void PoolingPerkSlowMo()
    {
        // Indices run 0 to 2, so three objects of each perk are cycled.
        if (poolingCounterPerkSlowMo > 2)
        {
            poolingCounterPerkSlowMo = 0;
        }
        PerkSlowMo[poolingCounterPerkSlowMo].GetComponent<SlowMotionPerk>().Reset();
        PerkSlowMo[poolingCounterPerkSlowMo].transform.position = new Vector3(instancePoint.transform.position.x + 3, randomY = Random.Range(4, -4), instancePoint.transform.position.z);
        poolingCounterPerkSlowMo++;
    }

    public void PoolingPerkStick()
    {
        if (poolingCounterPerkStick > 2)
        {
            poolingCounterPerkStick = 0;
        }
        PerkStick[poolingCounterPerkStick].GetComponent<StickPerk>().Reset();
        PerkStick[poolingCounterPerkStick].transform.position = new Vector3(instancePoint.transform.position.x + 3, randomY = Random.Range(4, -4), instancePoint.transform.position.z);
        poolingCounterPerkStick++;
    }

    public void PoolingBackground()
    {
        // Two tiles alternate; the distance mark is set to the same point the tile moves to, so
        // the next check counts from here.
        if (poolingCounterBackground > 1)
        {
            poolingCounterBackground = 0;
        }

        lastInstanceBackground = instancePoint.transform.position;
        background[poolingCounterBackground].transform.position = instancePoint.transform.position;
        poolingCounterBackground++;

    }

    public void PoolingTopBottom()
    {
        if (poolingCounterTopBottom > 1)
        {
            poolingCounterTopBottom = 0;
        }

        // The mark uses instancePoint, not instancePointTop, so this threshold follows the same
        // point as the other checks; Top and Bottom share an index and move as a pair.
        lastInstanceTopBottom = instancePoint.transform.position;
        Top[poolingCounterTopBottom].transform.position = instancePointTop.transform.position;
        Bottom[poolingCounterTopBottom].transform.position = instancePointBottom.transform.position;
        poolingCounterTopBottom++;

    }

    public void PoolingPerkDoubleScore()
    {
        if (poolingCounterPerkDoubleScore > 2)
        {
            poolingCounterPerkDoubleScore = 0;
        }
        PerkDoubleScore[poolingCounterPerkDoubleScore].GetComponent<ScoreBonusPerk>().Reset();
        PerkDoubleScore[poolingCounterPerkDoubleScore].transform.position = new Vector3(instancePoint.transform.position.x + 3, randomY = Random.Range(4, -4), instancePoint.transform.position.z);
        poolingCounterPerkDoubleScore++;
    }

    public void PoolingFallingTrap()
    {
        // Indices run 0 to 3, so four traps are cycled.
        if (poolingCounterFallingTrap > 3)
        {
            poolingCounterFallingTrap = 0;
        }
        FallingTrap[poolingCounterFallingTrap].GetComponent<FallingTrap>().Reset();
        // Placed 0.7 left of the new wall's x at height 4 and given lastWall, which
        // PoolingInstance set earlier in this Update.
        FallingTrap[poolingCounterFallingTrap].transform.position = new Vector3(instancePoint.transform.position.x - 0.7f, 4, instancePoint.transform.position.z);
        FallingTrap[poolingCounterFallingTrap].GetComponent<FallingTrap>().wall = lastWall;
        poolingCounterFallingTrap++;
    }
}
