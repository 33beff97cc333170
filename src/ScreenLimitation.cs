/*
 * Moves its object at start to the screen edge named by position, using half of Screen.width or
 * Screen.height in pixels as world coordinates.
 */
using UnityEngine;

public class ScreenLimitation : MonoBehaviour
{
	/// <summary>
	/// Private and set to "top", so Start places the object at (0, Screen.height / 2).
	/// </summary>
	private string position = "top";


	void Start()
	{
		if (position == "top")
		{
			transform.position = new Vector3(0, Screen.height / 2);
		}
		if (position == "right")
		{
			transform.position = new Vector3(Screen.width / 2, 0);
		}
		if (position == "left")
		{
			transform.position = new Vector3(-Screen.width / 2, 0);
		}
		if (position == "bottom")
		{
			transform.position = new Vector3(0, -Screen.height / 2);
		}
	}

    void Update()
    {
        
    }
}
