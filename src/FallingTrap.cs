/*
 * A hazard tied to one wall. It copies that wall's WallReset.falling flag every frame, staying
 * frozen in place until the flag is true and then letting physics move it. It deactivates when the
 * wall's y is exactly -2. Touching the Player calls killPlayer, with a sound when the effects
 * setting is 1.
 */
using UnityEngine;

public class FallingTrap : MonoBehaviour {
	public GameObject wall;

	public bool falling;
	public Rigidbody2D myRigidbody;
	public LevelManagerController theLevelManager;
	public AudioSource myAudioSource;
	public AudioClip deathSound;

	// Use this for initialization
	void Start () {
		myRigidbody = GetComponent<Rigidbody2D>();
		theLevelManager = FindObjectOfType<LevelManagerController>();
		myAudioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// This is an exact float comparison, so it matches only when y lands precisely on -2.
		if(wall.transform.position.y == -2f)
		{
			gameObject.SetActive(false);
		}

		falling = wall.GetComponent<WallReset>().falling;

		if(falling)
		{
			myRigidbody.constraints = RigidbodyConstraints2D.None;
			
		}
		else
		{
			// FreezePosition locks x and y but leaves rotation free.
			myRigidbody.constraints = RigidbodyConstraints2D.FreezePosition;
		}

	}

	public void Reset()
	{
		gameObject.SetActive(true);
		falling = false;
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.tag == "Player")
		{
			if(PlayerData.getEffects() == 1)
			{
				myAudioSource.PlayOneShot(deathSound);
			}

			// Runs whether or not the sound played.
			theLevelManager.killPlayer();
		}
	}
}
