/*
 * Lays out a row of marker objects showing where the player would travel toward the mouse. OnGUI
 * records the mouse in screen pixels, flipping y because GUI events count from the top. Update
 * converts that point to world space and uses the direction from the player, scaled by
 * PlayerController.moveSpeed, as velocity. Marker i is placed at the player's position plus
 * velocity times i.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrajectoryPrediction : MonoBehaviour
{
    public Vector3 velocity;

    public float angle;
    private float g;
    private float radianAngle;

	public GameObject[] arcArray;
	public PlayerController thePlayer;

	public Camera mainCamera;
	public Vector3 mousePosition;


    void Start()
    {
        thePlayer = GetComponent<PlayerController>();
        g = GetComponent<Rigidbody2D>().gravityScale;
		
		

	}

    void Update()
    {
		angle = Vector2.Angle(transform.position, (mainCamera.ScreenToWorldPoint(mousePosition)));
		// The vector's length equals moveSpeed whatever the mouse distance. If the mouse is
		// exactly on the player, normalized gives zero and every marker sits on the player.
		velocity = ((mainCamera.ScreenToWorldPoint(mousePosition) - gameObject.transform.position).normalized) * thePlayer.moveSpeed;

		
        radianAngle = Mathf.Deg2Rad * angle;
		
		for(int i = 0; i < arcArray.Length; i++)
		{
			arcArray[i].SetActive(true);
			// Marker 0 sits on the player. With moveSpeed 5 and the mouse straight to the right,
			// marker 3 lands 15 units to the right.
			arcArray[i].transform.position = CalculateArcPoint(i);

		}

    }

    Vector3 CalculateArcPoint(float t)
    {
        float x = t * velocity.x + transform.position.x;
        // The quadratic term is multiplied by 0, so the points lie on a straight line with no
        // gravity.
        float y = 0*(t * t) + (velocity.y * t) + transform.position.y;
		

		return new Vector3(x, y);
    }


	private void OnGUI()
	{
		mousePosition = new Vector3(Event.current.mousePosition.x, mainCamera.pixelHeight - (Event.current.mousePosition.y), 0);
	}

	private float VertexAngle(Vector2 A, Vector2 B, Vector2 C)
	{
		double theta = 0;

		float AB = Vector2.Distance(A, B);
		float BC = Vector2.Distance(B, C);
		float AC = Vector2.Distance(A, C);

		float k = Mathf.Pow(AC, 2) - Mathf.Pow(AB, 2) - Mathf.Pow(BC, 2);
		k /= (2 * AB * BC);

		theta = Mathf.Acos(k) * 180 / Mathf.PI;

		if(C.y < B.y)
		{
			return -(float)theta;
		} else
		{
			return (float)theta;
		}
	}

	
}
