/*
 * Plays a looping demo of four swipe gestures on a tutorial player. Each step moves a hand sprite
 * from one marker object toward another. Once the hand passes the end marker, the player is
 * launched along that gesture while the step's own countdown runs, after which the next step's
 * flag is set. The steps are written fourth to first in Update, so a flag raised by one step is
 * handled on the next frame. After the fourth step, restart resets the player, hands and timers
 * and starts again from the first step; Continue leaves the tutorial.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// Start sets none of these flags, so the starting step comes from their serialized values;
	/// restart sets firstStep itself.
	/// </summary>
	public bool firstStep;
	public bool secondStep;
	public bool thirdStep;
	public bool fourthStep;

	public GameObject hand;
	public GameObject hand2;
	public GameObject hand3;
	public GameObject hand4;

	public GameObject first;
	public GameObject second;
	public GameObject third;
	public GameObject fourth;

	public float speed;
	public float countdown;
	public float countdownFirst;
	public float countdownSecond;
	public float countdownThird;
	public float countdownFourth;
	public float countdownLength;
	public PlayerControllerTutorial thePlayer;

	public float step;

	public Vector3 direction;
	void Start()
    {
		// Time.timeScale is set to 1 so the Time.deltaTime countdowns below run at normal speed.
		Time.timeScale = 1;
		countdown = countdownLength;
		thePlayer = FindObjectOfType<PlayerControllerTutorial>();
		thePlayer.transform.position = new Vector3(0, 0.9f, 0);
		// Each hand starts on the marker its gesture begins from: hand goes first to second, hand2
		// third to fourth, hand3 fourth to third and hand4 second to first.
		hand.transform.position = first.transform.position;
		hand2.transform.position = third.transform.position;
		hand3.transform.position = fourth.transform.position;
		hand4.transform.position = second.transform.position;
		hand2.SetActive(false);
		hand3.SetActive(false);
		hand4.SetActive(false);
		countdownFirst = countdownLength;
		countdownSecond = countdownLength;
		countdownThird = countdownLength;
		countdownFourth = countdownLength;
	}

    void Update()
    {
		// This shared delay is refilled only in Start and restart; once it reaches 0 or below,
		// every step block whose flag is set can run.
		if(countdown > 0)
		{
			countdown = countdown - Time.deltaTime;
		}

		if (fourthStep && countdown <= 0)
		{
			step = speed * Time.deltaTime;
			hand4.SetActive(true);
			// The hand's velocity is set to 17 along the gesture every frame, and the step goes on
			// only after the hand has passed the target marker on x.
			hand4.GetComponent<Rigidbody2D>().velocity = (first.transform.position - second.transform.position).normalized * 17;
			// The hidden hand keeps its position past the marker, so this branch runs on every
			// following frame and resets the player's velocity each time until countdownFourth
			// runs out.
			if (hand4.transform.position.x < first.transform.position.x)
			{
				hand4.SetActive(false);
				
				thePlayer.direction = thePlayer.lastDirection = direction = (first.transform.position - second.transform.position).normalized;
				float distance = (first.transform.position - second.transform.position).magnitude;
				// Launch speed is the marker distance times 1.5: markers 4 units apart give a
				// speed of 6 along the gesture.
				thePlayer.GetComponent<Rigidbody2D>().velocity = direction * distance * 1.5f;
				thePlayer.spriteRenderer.flipX = true;
				if (countdownFourth > 0 && fourthStep)
				{
					countdownFourth -= Time.deltaTime;
				}
				else
				{

					// Ends the loop; restart hands control back to the first step.
					restart();
				}
			}
		}
				if (thirdStep && countdown <= 0)
				{
					step = speed * Time.deltaTime;
					hand3.SetActive(true);
					hand3.GetComponent<Rigidbody2D>().velocity = (third.transform.position - fourth.transform.position).normalized * 17;
					// hand3 travels toward third and counts as passed once its x exceeds third's.
					if (hand3.transform.position.x > third.transform.position.x)
					{
						hand3.SetActive(false);

						thePlayer.direction = thePlayer.lastDirection = direction = (third.transform.position - fourth.transform.position).normalized;
						float distance = (third.transform.position - fourth.transform.position).magnitude;
						thePlayer.GetComponent<Rigidbody2D>().velocity = direction * distance * 1.5f;
						thePlayer.spriteRenderer.flipX = true;
						if (countdownThird > 0 && thirdStep)
						{
							countdownThird -= Time.deltaTime;
						}
						else
						{
							// The switch takes effect next frame, because the fourth-step block
							// already ran earlier in this Update.
							thirdStep = false;
							fourthStep = true;
						}
					}
				}
						if (secondStep && countdown <= 0)
						{
							step = speed * Time.deltaTime;
							hand2.SetActive(true);
							hand2.GetComponent<Rigidbody2D>().velocity = (fourth.transform.position - third.transform.position).normalized * 17;
							// hand2 travels toward fourth and counts as passed once its x is below
							// fourth's.
							if (hand2.transform.position.x < fourth.transform.position.x)
							{
								hand2.SetActive(false);

								thePlayer.direction = thePlayer.lastDirection = direction = (fourth.transform.position - third.transform.position).normalized;
								float distance = (fourth.transform.position - third.transform.position).magnitude;
								thePlayer.GetComponent<Rigidbody2D>().velocity = direction * distance * 1.5f;
								thePlayer.spriteRenderer.flipX = true;
								// countdownSecond holds the player on this gesture for
								// countdownLength seconds after the hand arrives.
								if (countdownSecond > 0 && secondStep)
								{
									countdownSecond -= Time.deltaTime;
								}
								else
								{
									secondStep = false;
									thirdStep = true;
								}
							}
						}
								if (firstStep && countdown <= 0)
								{
									step = speed * Time.deltaTime;
									// hand is not activated here; it is active from the scene or
									// from restart.
									hand.GetComponent<Rigidbody2D>().velocity = (second.transform.position - first.transform.position).normalized * 17;
									if (hand.transform.position.x > second.transform.position.x)
									{
										hand.SetActive(false);

										thePlayer.direction = thePlayer.lastDirection = direction = (second.transform.position - first.transform.position).normalized;
										float distance = (second.transform.position - first.transform.position).magnitude;
										thePlayer.GetComponent<Rigidbody2D>().velocity = direction * distance * 1.5f;
										thePlayer.spriteRenderer.flipX = true;
										if (countdownFirst > 0 && firstStep)
										{
											countdownFirst -= Time.deltaTime;
										}
										else
										{
											firstStep = false;
											secondStep = true;
										}
									}
								}
							}

	/// <summary>
	/// Repeats Start's setup except Time.timeScale. It also sets firstStep, clears fourthStep and
	/// reactivates the first hand; the second and third flags were already cleared by their own
	/// transitions.
	/// </summary>
	private void restart()
	{
		firstStep = true;
		fourthStep = false;
		hand.SetActive(true);
		countdown = countdownLength;
		thePlayer = FindObjectOfType<PlayerControllerTutorial>();
		thePlayer.transform.position = new Vector3(0, 0.9f, 0);
		hand.transform.position = first.transform.position;
		hand2.transform.position = third.transform.position;
		hand3.transform.position = fourth.transform.position;
		hand4.transform.position = second.transform.position;
		hand2.SetActive(false);
		hand3.SetActive(false);
		hand4.SetActive(false);
		countdownFirst = countdownLength;
		countdownSecond = countdownLength;
		countdownThird = countdownLength;
		countdownFourth = countdownLength;
	}

	public void Continue()
	{
		// The first time the tutorial finishes, this is recorded and the "test" scene loads; after
		// that, "Menu" loads instead.
		if(PlayerData.GetTutorialPlayed() == 0)
		{
			PlayerData.TutorialHasBeenPlayed();
			SceneManager.LoadScene("test");
		} else
		{
			SceneManager.LoadScene("Menu");

		}
	}
}
