/*
 * A collectible point: when the object tagged PlayerCollider enters its trigger, it adds one to
 * GameCounter's score, adds the level manager's bonusMultiplier to the level score and deactivates
 * itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PointController : MonoBehaviour
{
	public PlayerController thePlayer;
	public LevelManagerController theLevelManager;
	
	void Start()
	{
		thePlayer = FindObjectOfType<PlayerController>();
		theLevelManager = FindObjectOfType<LevelManagerController>();
	}
	void Update()
	{

	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		
		if (collision.tag == "PlayerCollider")
		{
			GameCounter.instance.score++;
			theLevelManager.score += theLevelManager.bonusMultiplier;
			gameObject.SetActive(false);
		}
	}
}
