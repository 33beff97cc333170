/*
 * Each frame, moves this arrow onto the player and then clamps it, one axis at a time, inside the
 * box bounded by the right, left, top and bottom objects' positions. While the player is
 * off-screen, the arrow sits at the nearest edge.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour {
	public GameObject right;
	public GameObject top;
	public GameObject bottom;
	public GameObject left;
	public PlayerController thePlayer;


	// Use this for initialization
	void Start () {
		thePlayer = FindObjectOfType<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = thePlayer.transform.position;

		if(transform.position.x > right.transform.position.x)
		{
			// The two-argument Vector3 sets z to 0 on each clamp.
			transform.position = new Vector3(right.transform.position.x, transform.position.y);
		}

		if(transform.position.x < left.transform.position.x)
		{
			transform.position = new Vector3(left.transform.position.x, transform.position.y);
		}

					
		if(transform.position.y > top.transform.position.y)
		{
			transform.position = new Vector3(transform.position.x,top.transform.position.y);
		}
		if(transform.position.y < bottom.transform.position.y)
		{
			transform.position = new Vector3(transform.position.x,bottom.transform.position.y);
		}
	}
}
