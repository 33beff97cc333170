/*
 * Draws an aiming guide by spreading the arcArray objects from this object's position along an
 * angle. Each frame, OnGUI captures the mouse in screen coordinates, and Update converts it to
 * world space. VertexAngle measures the angle at rdpoint against this object, and RenderArc then
 * positions every arcArray element from that angle and velocity.
 */
using UnityEngine;

public class LaunchArcRenderer : MonoBehaviour
{

    private LineRenderer lr;
    public int resolution = 10;
    public float velocity;
    
    public float angle;
    private float g; //The force gravity


    public Camera mainCamera;
    public Vector3 mousePosition;

    private float radianAngle;

    public GameObject rdpoint;
    public GameObject [] arcArray;


    // Start is called before the first frame update
    void Start()
    {
        RenderArc();

    }

    private void Awake()
    {
        // Stored as a magnitude so the range formula stays positive whatever the sign of gravity's
        // y component.
        g = Mathf.Abs(Physics2D.gravity.y);
    }

    // Update is called once per frame
    void Update()
    {

       
        angle = VertexAngle(transform.position, rdpoint.transform.position, mainCamera.ScreenToWorldPoint(mousePosition));

        RenderArc();
    }

    public void RenderArc()
    {
        radianAngle = Mathf.Deg2Rad * angle;
        float maxDistance = (velocity * velocity * Mathf.Sin(2 * radianAngle)) / g;

        for (int i = 0; i < arcArray.Length; i++) {

            // t runs from 0 up to, but not including, 1. With 10 objects, velocity 5 and angle 0,
            // x offsets are 0, 0.5 up to 4.5.
            float t = (float)i / arcArray.Length;
            arcArray[i].transform.position = CalculateArcPoint(t, maxDistance);

        }

    }

    private Vector3 CalculateArcPoint(float t, float maxDistance)
    {
        float x = t * velocity * Mathf.Cos(radianAngle) + transform.position.x;

        // The gravity term is multiplied by zero, so y grows linearly with t and the points lie on
        // a straight ray.
        float y = 0 * g * t * t + velocity * Mathf.Sin(radianAngle) * t + transform.position.y; 
        Vector3 point = new Vector3(x, y);

        return point;
    }

    void OnGUI()
    {
        // GUI mouse coordinates have their origin at the top left, so y is flipped against
        // pixelHeight to match the bottom-left screen coordinates that ScreenToWorldPoint expects.
        mousePosition = new Vector3(Event.current.mousePosition.x, mainCamera.pixelHeight - Event.current.mousePosition.y, 0);
    }

    /// <summary>
    /// By the law of cosines, k equals minus the cosine of the angle at b, so theta is 180 degrees
    /// minus that angle. With a, b and c in a straight line, theta is 0. The result is negated when
    /// c lies below b.
    /// </summary>
    private float VertexAngle(Vector2 a, Vector2 b, Vector2 c){
        double theta = 0;
        float AB = Vector2.Distance(a,b);
        float BC = Vector2.Distance(b,c);
        float AC = Vector2.Distance(a,c);

        float k= Mathf.Pow(AC,2) - Mathf.Pow(AB,2) -Mathf.Pow(BC,2);
        k = k / (2*AB*BC);
        theta = Mathf.Acos(k) *180 /Mathf.PI;


        if(c.y < b.y){
            return (float)-theta;
        }
        
        return (float)theta;
    }
}
