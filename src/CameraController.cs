/*
 * Drives the camera's Rigidbody2D to the right at a speed that grows with the level manager's
 * score, halved under slowMoPerk, or stopped while still is true.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public Rigidbody2D myRigidbody;
	public LevelManagerController theLevelManager;

	public bool still;
	public bool slowMoPerk;

	// Use this for initialization
	void Start () {
		myRigidbody = GetComponent<Rigidbody2D>();
		theLevelManager = FindObjectOfType<LevelManagerController>();
	}
	
	// Update is called once per frame
	void Update () {
		// Until score is above 0, the velocity is never written.
		if(theLevelManager.score > 0)
		{
			if(slowMoPerk)
			{
				// With score 40: 40/10 = 4, 1.5 + 4*0.25 = 2.5, halved to 1.25. Any result above
				// 2.75 is replaced by 1.
				myRigidbody.velocity = new Vector3(((1.5f + (theLevelManager.score/ 10) *0.25f)/2), 0f, 0f);
				if(myRigidbody.velocity.x > 2.75)
				{
					myRigidbody.velocity = new Vector3(1f, 0f, 0f);
				}
			}
			else if(still == false)
			{
				// Score 40 gives 2.5. Score 60 gives 3.0, which exceeds 2.75 and is set to 3.
				myRigidbody.velocity = new Vector3(1.5f + (theLevelManager.score/ 10) *0.25f, 0f, 0f);
				
				if(myRigidbody.velocity.x > 2.75)
				{
					myRigidbody.velocity = new Vector3(3f, 0f, 0f);
				}
			}
			else
			{
				myRigidbody.velocity = new Vector3(0f, 0f, 0f);
			}
		}
	}
}
