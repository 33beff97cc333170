/*
 * A pickup coin. At Start it picks an animator override from the saved skin index. It deactivates
 * itself once it is left of the object tagged "unInstance". On touching the Player it adds one to
 * the level manager's wallet and deactivates. Reset reactivates it so the same object can be
 * reused.
 */
using UnityEngine;

public class Colectible : MonoBehaviour {
	public LevelManagerController theLevelManager;
	public SpriteRenderer mySpriteRenderer;
	public GameObject unInstance;
	public Animator myAnimator;
	public AnimatorOverrideController PinkAnim, RedAnim, OrangeAnim, YellowAnim, CGreenAnim, GreenAnim, LightBlueAnim, BlueAnim, VioletAnim
	, GrayAnim, GhostAnim, PinkFlashAnim, LightPurpleAnim, JauneMatAnim, TurquoiseAnim;

	void Start ()
	{
		myAnimator = GetComponent<Animator>();
		// SelectSkin writes to myAnimator, so it has to come after the line above.
		SelectSkin();
		unInstance = GameObject.FindGameObjectWithTag("unInstance");
		theLevelManager = FindObjectOfType<LevelManagerController>();
		mySpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Update needs unInstance, found in Start. The coin is culled once its x is below that
		// marker's x.
		if(gameObject.transform.position.x < unInstance.transform.position.x)
		{
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.tag == "Player")
		{
			// Adds one per pickup. Deactivating on the next line stops the same coin from counting
			// again.
			theLevelManager.wallet = theLevelManager.wallet +1;
			gameObject.SetActive(false);
		}
	}

	public void Reset()
	{
		gameObject.SetActive(true);
	}

	public void SelectSkin()
	{
		SkinList sl = PlayerSkinManager.LoadSkins();
		// Indices 0 to 14 each map to one override. The list order is not the field order: 3 is
		// JauneMatAnim and 4 is YellowAnim. Any other index leaves the animator's current
		// controller in place.
		switch(sl.GetIndex())
		{
			case 0:
				myAnimator.runtimeAnimatorController =PinkAnim;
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
				myAnimator.runtimeAnimatorController = LightPurpleAnim;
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
}
