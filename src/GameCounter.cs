using UnityEngine;

public class GameCounter : MonoBehaviour
{
	public static GameCounter instance;


    public bool keep;
    public int gamePlayed;
    public int score;
    public AdsManager adsManager;

    // Start is called before the first frame update
    void Start()
    {
	 adsManager = FindObjectOfType<AdsManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void Awake()
    {
	    if(instance != null)
	    {
	      Destroy(this.gameObject);
	    }
	    else
	    {
	      instance = this;
	      DontDestroyOnLoad(this.gameObject);
	    }
	}


}
