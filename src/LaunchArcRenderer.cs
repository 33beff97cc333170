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
        g = Mathf.Abs(Physics2D.gravity.y);
    }

    // Update is called once per frame
    void Update()
    {

       
        angle = gridRD(transform.position, rdpoint.transform.position, mainCamera.ScreenToWorldPoint(mousePosition));

        RenderArc();
    }

    public void RenderArc()
    {
        radianAngle = Mathf.Deg2Rad * angle;
        float maxDistance = (velocity * velocity * Mathf.Sin(2 * radianAngle)) / g;

        for (int i = 0; i < arcArray.Length; i++) {

            float t = (float)i / (float)arcArray.Length;
            arcArray[i].transform.position = CalculateArcPoint(t, maxDistance);

        }

    }

    private Vector3 CalculateArcPoint(float t, float maxDistance)
    {
        float x = t * velocity * Mathf.Cos(radianAngle) + transform.position.x;

        float y = 0 * g * t * t + velocity * Mathf.Sin(radianAngle) * t + transform.position.y; 
        Vector3 point = new Vector3(x, y);

        return point;
    }

    void OnGUI()
    {
        mousePosition = new Vector3(Event.current.mousePosition.x, mainCamera.pixelHeight - Event.current.mousePosition.y, 0);
    }

    private float gridRD(Vector2 a, Vector2 b, Vector2 c){
        double rslt = 0;
        float dis1 = Vector2.Distance(a,b);
        float dis2 = Vector2.Distance(b,c);
        float dis3 = Vector2.Distance(a,c);

        float img= Mathf.Pow(dis3,2) - Mathf.Pow(dis1,2) -Mathf.Pow(dis2,2);
        img = img / (2*dis1*dis2);
        rslt = Mathf.Acos(img) *180 /3.1415927f;


        if(c.y < b.y){
            return (float)-rslt;
        }
        
        return (float)rslt;
    }
}
