/*
 * A pickup that starts slow motion when an object tagged Player touches it. It sets slowMoPerk on
 * the player, on five CameraController references and on the MovingWall component of each wall the
 * level manager lists. It also sets the level manager's slowMoCountdown to 9 seconds and hides
 * itself, and Reset reactivates it for reuse.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SlowMotionPerk : MonoBehaviour
{
	public LevelManagerController theLevelManager;
	public PlayerController thePlayer;
	/// <summary>
	/// These camera references are not looked up in Start and must be assigned in the Inspector; a
	/// missing one throws in the trigger before the walls are updated.
	/// </summary>
	public CameraController instancePoint;
	public CameraController instancePointTop;
	public CameraController instancePointBottom;
	public CameraController mainCamera;
	public GameObject[] MovingWall;
	public CameraController unInstancePoint;

	
	void Start()
	{
		theLevelManager = FindObjectOfType<LevelManagerController>();
		thePlayer = FindObjectOfType<PlayerController>();
		// The array reference is read from the level manager once, in Start.
		MovingWall = theLevelManager.MovingWall;
	}
	void Update()
	{

	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		
		if (collision.gameObject.tag == "Player")
		{
			thePlayer.slowMoPerk = true;
			theLevelManager.slowMoCountdown = 9f;
			instancePoint.slowMoPerk = mainCamera.slowMoPerk = unInstancePoint.slowMoPerk = instancePointTop.slowMoPerk = instancePointBottom.slowMoPerk = true;
			for(int i =0; i < MovingWall.Length; i++)
			{
				// Each wall needs a MovingWall component, or GetComponent returns null here.
				MovingWall[i].GetComponent<MovingWall>().slowMoPerk = true;
			}
			gameObject.SetActive(false);
		}
	}

	public void Reset()
	{
		gameObject.SetActive(true);
	}
}
