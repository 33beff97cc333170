/*
 * Chooses the sprite a wall shows once the player touches it, based on the current skin index, and
 * keeps the wall grey-tinted until then. Start picks that sprite and tints the renderer. A
 * collision with the player then marks the parent WallReset as falling and swaps the chosen sprite
 * onto wallSprite.
 */
using UnityEngine;

public class WallColor : MonoBehaviour
{
    public void SelectSkin()
    {
         // Each index from 0 to 14 maps to one inspector-assigned sprite. Any other index matches
         // no case, so touchWallSprite keeps whatever value it already had.
         switch (PlayerSkinManager.LoadSkins().GetIndex())
        {
            case 0:
                touchWallSprite = PinkSprite;
                break;
            case 1:
                touchWallSprite = RedSprite;
                break;
            case 2:
                touchWallSprite = OrangeSprite;
                break;
            case 3:
                touchWallSprite = JauneMat;
                break;
            case 4:
                touchWallSprite = YellowSprite;
                break;
            case 5:
                touchWallSprite = CGreenSprite;
                break;
            case 6:
                touchWallSprite = GreenSprite;
                break;
            case 7:
                touchWallSprite=Turquoise;
                break;
            case 8:
                touchWallSprite = LightBlueSprite;
                break;
            case 9:
                touchWallSprite = BlueSprite;
                break;
            case 10:
                touchWallSprite = lightPurple;
                break;
            case 11:
                touchWallSprite = PinkFlashy;
                break;

            case 12:
                touchWallSprite = VioletSprite;
                break;
            case 13:
                touchWallSprite = GreySprite;
                break;
            case 14:
                touchWallSprite = GhostSprite;
                break;
            
        }
    
    }
    
    
    public LevelManagerController theLevelManager;
    public int colorsLength;
    


    public SpriteRenderer mySpriteRenderer;
    
    public Color grey;
    public GameObject wallSprite;
    public Sprite touchWallSprite;
    



    //-------mes nouveaux sprites pour les murs---------
    public Sprite  PinkSprite;
    public Sprite RedSprite;
    public Sprite OrangeSprite;
    public Sprite YellowSprite;
    public Sprite CGreenSprite;
    public Sprite GreenSprite;
    public Sprite LightBlueSprite;
    public Sprite BlueSprite;
    public Sprite VioletSprite;
    public Sprite GreySprite;
    public Sprite GhostSprite;
    public Sprite JauneMat;
    public Sprite Turquoise;
    public Sprite PinkFlashy;
    public Sprite lightPurple;
    



    // Start is called before the first frame update
    void Start()
    {
        // The sprite is chosen once here, so a skin changed later only shows up if SelectSkin is
        // called again.
        SelectSkin();
        theLevelManager = FindObjectOfType<LevelManagerController>();

        mySpriteRenderer = GetComponent<SpriteRenderer>();
        // WallReset.Reset reads this renderer and grey to restore the tint, so it depends on this
        // Start having already run.
        mySpriteRenderer.color = grey;

        
    }
    

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        
        // Only objects tagged Player swap the sprite; collisions with anything else leave the wall
        // as it is.
        if (collision.gameObject.tag == "Player")
        {
            // Needs a WallReset on this object or a parent, and this is where falling gets set to
            // true.
            GetComponentInParent<WallReset>().falling = true;
            wallSprite.GetComponent<SpriteRenderer>().sprite = touchWallSprite;
        }
    }
    
}
