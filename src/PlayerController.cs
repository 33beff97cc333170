/*
 * Controls the player blob in the main game: touch swipes launch it, wall contacts make it cling
 * and slide, and its skin comes from the saved skin index. Start wires the components, applies the
 * skin and gives an initial leftward push. Update then applies the sticky material, flips the
 * sprite, pushes the blob off past a wall's ends, and runs Swipe. Collision callbacks set onWall
 * and record the touched WallReset, whose top and bottom Update reads. The visibility callbacks
 * pass the off-screen state to the level manager's countdown fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public Sprite[] spriteList; // by spriteID
    public int moveSpeed;
    public Rigidbody2D myRigidbody;
    public bool onWall, goingRight ;
    public Vector3 lastDirection, direction ;
    public SpriteRenderer spriteRenderer;
    public Camera mainCamera;
    public Vector3 mousePosition;
    public LevelManagerController theLevelManager;
    public float dragDistance;
    private WallReset wall;
    public Vector3 respawnPosition;

    public bool slowMoPerk, stickPerk;
    private float force;
    public Sprite blobSprite;
    public Animator myAnimator;

    public bool a_isOnWall, a_OnWallRight, a_OnWallLeft;
    public GameObject wallCheckRight, wallCheckLeft;
    public LayerMask WhatIsWall;

    public PhysicsMaterial2D stick;

    #region Anims
    public AnimatorOverrideController PinkAnim;
    public AnimatorOverrideController RedAnim;
    public AnimatorOverrideController OrangeAnim;
    public AnimatorOverrideController YellowAnim;
    public AnimatorOverrideController JauneMatAnim;
   
    public AnimatorOverrideController CGreenAnim;
    public AnimatorOverrideController GreenAnim;
    public AnimatorOverrideController TurquoiseAnim;
    public AnimatorOverrideController LightBlueAnim;
    public AnimatorOverrideController BlueAnim;
    public AnimatorOverrideController PurpleLightAnim;
    public AnimatorOverrideController PinkFlashAnim;
    public AnimatorOverrideController VioletAnim;
    public AnimatorOverrideController GrayAnim;
    public AnimatorOverrideController GhostAnim;
    #endregion

    #region

    public AudioSource myAudioSource;
    public AudioClip hitWallSound, jumpSound, deathSound;

    #endregion
    private void Start()
    {
        // We get sound component effect
        myAudioSource = GetComponent<AudioSource>();
        //REF to levelmangaer
        theLevelManager = FindObjectOfType<LevelManagerController>();

        // For the player being dynamic
        myRigidbody = GetComponent<Rigidbody2D>();
        // myAnimator must be set before SelectSkin runs, since that method assigns its controller.
        myAnimator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        SelectSkin();
        mainCamera = Camera.main;

        // Starts moving left; direction is still zero, so Update flips the sprite to face left to
        // match.
        myRigidbody.velocity = new Vector3(-5f, myRigidbody.velocity.y , 0f);
       
        // Screen.width is an int, so this is integer maths: a 1080-pixel-wide screen gives 162
        // pixels, and a 750-pixel one gives 112 rather than 112.5.
        dragDistance = Screen.width * 15 / 100; // 15 percent
    }
    #region MainGame updates
    private void Update()
    {
        // Runs every frame, so a change to stickPerk swaps between the stick material and none on
        // the next frame.
        if (stickPerk)
        {
            myRigidbody.sharedMaterial = stick;
        }
        else
        {
            myRigidbody.sharedMaterial = null;

        }
        //Flip the player if he into the x axis
        if(direction.x > 0)
        {
            spriteRenderer.flipX = false;
        }
        else
        {
            spriteRenderer.flipX = true;
        }

        if (onWall)
        {
            // While clinging, once the blob passes above the top marker or below the bottom marker
            // of the touched wall, it is pushed diagonally down, 5 units sideways along its facing
            // and 2.5 down.
            if (this.gameObject.transform.position.y > wall.top.transform.position.y)
            {
                if (direction.x > 0)
                {
                    myRigidbody.velocity = new Vector3(5, -2.5f, 0);
                }
                else
                {
                    myRigidbody.velocity = new Vector3(-5, -2.5f, 0);

                }
            }
            if (this.gameObject.transform.position.y < wall.bottom.transform.position.y)
            {
                if (direction.x > 0) { myRigidbody.velocity = new Vector3(5, -2.5f, 0); }
                else
                {
                    myRigidbody.velocity = new Vector3(-5, -2.5f, 0);

                }
            }
        }

        // Called every frame so each touch phase is seen; launches happen only through this call.
        Swipe();

        myAnimator.SetFloat("direction", direction.x);
    }
    void PcController()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            if (onWall)
            {
                if(PlayerPrefs.GetInt("effects") == 1)
                {
                }
                lastDirection = direction;
                direction = (mainCamera.ScreenToWorldPoint(mousePosition) - this.gameObject.transform.position).normalized;
                if (lastDirection.x > 0 && direction.x > 0)
                {
                    onWall = true;
                    myAnimator.SetBool("onWall", true);
                }
                else if (lastDirection.x < 0 && direction.x < 0)
                {
                    onWall = true;
                    myAnimator.SetBool("onWall", true);
                }
                else
                {
                    onWall = false;
                    myAnimator.SetBool("onWall", false);
                }

                direction = (mainCamera.ScreenToWorldPoint(mousePosition) - this.gameObject.transform.position).normalized;

                myRigidbody.velocity = direction * moveSpeed;
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collider tagged Wall counts; the hit sound plays only when the effects flag is 1.
        if (collision.gameObject.tag == "Wall")
        {
            if (PlayerData.getEffects() == 1)
            {
                myAudioSource.PlayOneShot(hitWallSound);
            }
            // Kept so Update can compare the blob's height with this wall's top and bottom
            // markers.
            wall = collision.gameObject.GetComponentInParent<WallReset>();
            onWall = true;
            myAnimator.SetBool("onWall", true);
            // The shake side follows the facing at impact, and a 0.1 second shake is set on each
            // hit.
            if (direction.x > 0)
            {
                mainCamera.GetComponent<ScreenShake>().right = true;
            }
            else
            {
                mainCamera.GetComponent<ScreenShake>().right = false;
            }
            mainCamera.GetComponent<ScreenShake>().shakeDuration = 0.1f;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            // Losing contact with a wall ends the cling, independently of the same-direction rule
            // in Swipe.
            onWall = false;
            myAnimator.SetBool("onWall", false);
        }
    }
    private void OnGUI()
    {
        // GUI mouse y grows downward from the top while screen y grows upward, so it is mirrored:
        // with a 1920-pixel-high camera, GUI y 100 becomes screen y 1820.
        mousePosition = new Vector3(Event.current.mousePosition.x, mainCamera.pixelHeight - Event.current.mousePosition.y, 0.0f);
    }
    /// <summary>
    /// Leaving every camera's view resets the level manager's slider and restarts its countdown at
    /// full length.
    /// </summary>
    private void OnBecameInvisible()
    {
        //If been played we reset some stuff.
            theLevelManager.restartSlider();
            theLevelManager.isInvisible = true;
            theLevelManager.countdown = theLevelManager.countdownLength;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.tag == "Wall")
        {
            //ifOn Wall Visial effect appear
            myAnimator.SetBool("onWallLR", true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Wall")
        {
            myAnimator.SetBool("onWallLR", false);
        }
    }
    private void OnBecameVisible()
    {
        //Timer off
        theLevelManager.isInvisible = false;
        // Back on screen, the countdown is zeroed and the off-screen flag is cleared.
        theLevelManager.countdown = 0;
    }
    private void SelectSkin()
    {
        SkinList skins = PlayerSkinManager.LoadSkins();
        // Maps saved skin indexes 0 to 14 to override controllers; index 3 takes JauneMatAnim and
        // 4 takes YellowAnim, the reverse of the field order. Any other index leaves the
        // Animator's current controller in place.
        switch (skins.GetIndex())
        {
            case 0:
                myAnimator.runtimeAnimatorController = PinkAnim;
                break;
            case 1:
                myAnimator.runtimeAnimatorController = RedAnim;
                break;
            case 2:
                myAnimator.runtimeAnimatorController = OrangeAnim;
                break;
            case 3:
                myAnimator.runtimeAnimatorController = JauneMatAnim;
                break;
            case 4:
                myAnimator.runtimeAnimatorController = YellowAnim;
                break;
            case 5:
                myAnimator.runtimeAnimatorController = CGreenAnim;
                break;
            case 6:
                myAnimator.runtimeAnimatorController = GreenAnim;
                break;
            case 7:
                myAnimator.runtimeAnimatorController = TurquoiseAnim;
                break;
            case 8:
                myAnimator.runtimeAnimatorController = LightBlueAnim;
                break;
            case 9:
                myAnimator.runtimeAnimatorController = BlueAnim;
                break;
            case 10:
                myAnimator.runtimeAnimatorController = PurpleLightAnim;
                break;
            case 11:
                myAnimator.runtimeAnimatorController = PinkFlashAnim;
                break;
            case 12:
                myAnimator.runtimeAnimatorController = VioletAnim;
                break;
            case 13:
                myAnimator.runtimeAnimatorController = GrayAnim;
                break;
            case 14:
                myAnimator.runtimeAnimatorController = GhostAnim;
                break;
        }
    }
    #endregion

    #region swipe conditions

    /// <summary>
    /// Start and latest touch positions in screen pixels; they persist from one touch to the next.
    /// </summary>
    private Vector3 fp = Vector3.negativeInfinity;
    private Vector3 lp = Vector3.negativeInfinity;
    private void Swipe()
    {
        if (Input.touchCount == 1)
        {
            // A touch can always begin, so its start is recorded even in mid-air, but its moves
            // and its end are processed only while onWall is true.
            if (onWall || Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    fp = touch.position;
                    lp = touch.position;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    lp = touch.position;
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    lp = touch.position;
                    // A swipe counts when either axis moves more than dragDistance pixels; shorter
                    // touches do nothing and play no sound.
                    if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                    {
                        if (PlayerData.getEffects() == 1)
                        {
                            myAudioSource.PlayOneShot(jumpSound);
                        }
                        lastDirection = direction;
                        // Direction runs in world space from the start point to the end point,
                        // normalised to length 1.
                        direction = (mainCamera.ScreenToWorldPoint(lp) - mainCamera.ScreenToWorldPoint(fp)).normalized;

                        // Swiping to the same side as the last swipe keeps onWall true; a
                        // reversal, or a zero x on either side, clears it.
                        if (lastDirection.x > 0 && direction.x > 0)
                        {
                            onWall = true;
                            myAnimator.SetBool("onWall", true);
                        }
                        else if (lastDirection.x < 0 && direction.x < 0)
                        {
                            onWall = true;
                            myAnimator.SetBool("onWall", true);
                        }
                        else
                        {
                            onWall = false;
                            myAnimator.SetBool("onWall", false);
                        }
                        force = (mainCamera.ScreenToWorldPoint(lp) - mainCamera.ScreenToWorldPoint(fp)).magnitude;
                        // Launch speed scales with the swipe's length in world units: a 3-unit
                        // swipe gives a speed of 4.2.
                        myRigidbody.velocity = (direction * force) * 1.4f;
                    }
                }
            }
        }
    }
    private float VertexAngle(Vector2 a, Vector2 b, Vector2 c)
    {
        double theta = 0.0;

        float AB = Vector2.Distance(a, b);

        float BC = Vector2.Distance(b, c);

        float AC = Vector2.Distance(a, c);
        float k = Mathf.Pow(AC, 2) - Mathf.Pow(AB, 2) - Mathf.Pow(BC, 2);
        k /= (2 * AB * BC);
        theta = Mathf.Acos(k) * 180.0f / Mathf.PI;
        if (c.y < b.y)
            return (float)-theta;

        return (float)theta;

    }
    #endregion
}
