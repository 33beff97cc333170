/*
 * A pickup: when an object tagged Player touches it, it sets the level manager's
 * scoreBonusCountdown to 11 seconds and hides itself. Reset reactivates it so the same object can
 * be reused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreBonusPerk : MonoBehaviour
{
	public LevelManagerController theLevelManager;
	public PlayerController thePlayer;
	
	void Start()
	{
		theLevelManager = FindObjectOfType<LevelManagerController>();
		thePlayer = FindObjectOfType<PlayerController>();
	}
	void Update()
	{

	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		
		if (collision.gameObject.tag == "Player")
		{
			theLevelManager.scoreBonusCountdown = 11f;
			gameObject.SetActive(false);
		}
	}

	public void Reset()
	{
		gameObject.SetActive(true);
	}
}
