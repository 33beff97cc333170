/*
 * Recycles a wall pair. The wall hides itself once it moves left of the object tagged unInstance.
 * Reset then restores the normal sprites, grey tints, point object and falling flag so the pair
 * can be shown again.
 */
using UnityEngine;

public class WallReset : MonoBehaviour
{
    public WallColor WallTop;
    public WallColor WallBottom;
    public GameObject unInstance;
    public GameObject top;
    public GameObject topSprite;
    public GameObject bottom;
    public GameObject bottomSprite;
    public PointController point;
    public GameObject topRespawn;
    public GameObject bottomRespawn;
    public bool falling;
    public Sprite normalSprite;
    // Start is called before the first frame update
    void Start()
    {
        unInstance = GameObject.FindGameObjectWithTag("unInstance");

    }

    // Update is called once per frame
    void Update()
    {
        
        Vector3 wallPosition = gameObject.transform.position;
        // Only x is compared: a wall at x = -12 with the marker at x = -10 is deactivated, which
        // also stops this Update from running.
        if(wallPosition.x<unInstance.transform.position.x)
        {
            gameObject.SetActive(false);
        }

    }


    public void Reset()
    {
        topSprite.GetComponent<SpriteRenderer>().sprite = normalSprite;
        bottomSprite.GetComponent<SpriteRenderer>().sprite = normalSprite; 
        
        gameObject.SetActive(true);
        point.gameObject.SetActive(true);
        WallTop.mySpriteRenderer.color = WallTop.grey;
        WallBottom.mySpriteRenderer.color = WallBottom.grey;
        falling= false;
    }
}
