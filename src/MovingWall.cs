/*
 * Moves a wall up and down between two limits set around its starting point, bouncing at each
 * limit by reversing its Rigidbody2D velocity. Start and Reset pick a random first direction and
 * compute the limits from the current position. Update acts only at or past a limit, and halves
 * the speed there when slowMoPerk is set.
 */
using UnityEngine;

public class MovingWall : MonoBehaviour
{
    public Vector3 startPosition, topPosition, bottomPosition;
    public float moveDistance, moveSpeed;
    public bool myBool;
    public Rigidbody2D myRigidbody;

    public bool slowMoPerk;
    private void Start()
    {
        // Roughly half the walls start moving up and half down.
        myBool = Random.value < 0.5;
        myRigidbody = GetComponent<Rigidbody2D>();

        startPosition = this.transform.position;
        // Limits are centred on the current position: y = 2 with moveDistance 4 gives bottom 0 and
        // top 4. The two-argument constructor leaves z at 0.
        bottomPosition = new Vector3(this.transform.position.x, this.transform.position.y - moveDistance / 2);
        topPosition = new Vector3(this.transform.position.x, this.transform.position.y + moveDistance / 2);

        if (myBool)
        {
            myRigidbody.velocity = new Vector3(0, moveSpeed, 0);
        }
        else
        {
            myRigidbody.velocity = new Vector3(0, -moveSpeed, 0);
        }
    }
    private void Update()
    {
        // Velocity changes only at a limit, so toggling slowMoPerk mid-run takes effect at the
        // next bounce.
        if(this.transform.position.y >= topPosition.y)
        {
            if (!slowMoPerk)
            {
                myRigidbody.velocity = new Vector3(0, -moveSpeed, 0);
            }
            if (slowMoPerk)
            {
                myRigidbody.velocity = new Vector3(0, -moveSpeed/2, 0);
            }
        }
        else if (this.transform.position.y <= bottomPosition.y)
        {
            if (!slowMoPerk)
            {
                myRigidbody.velocity = new Vector3(0, moveSpeed, 0);
            }
            if (slowMoPerk)
            {
                myRigidbody.velocity = new Vector3(0, moveSpeed / 2, 0);
            }
        }
    }
    public void Reset()
    {
        myBool = Random.value < 0.5;

        // Repeats the Start logic around wherever the wall is now, and relies on myRigidbody
        // already fetched by Start.
        startPosition = this.transform.position;
        bottomPosition = new Vector3(this.transform.position.x, this.transform.position.y - moveDistance / 2);
        topPosition = new Vector3(this.transform.position.x, this.transform.position.y + moveDistance / 2);

        if (myBool)
        {
            myRigidbody.velocity = new Vector3(0, moveSpeed, 0);
        }
        else
        {
            myRigidbody.velocity = new Vector3(0, -moveSpeed, 0);
        }
        
    }
}
