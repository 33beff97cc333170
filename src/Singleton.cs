/*
 * Keeps one copy of its object across scene loads when keep is set, and removes it otherwise.
 * Awake destroys any later duplicate, and Update destroys the kept copy once the sound setting
 * reads 0.
 */
using UnityEngine;

public class Singleton : MonoBehaviour {

    public static Singleton instance;
    public bool keep;
    // Use this for initialization
    void Start () {
        
    }

    // Update is called once per frame
    void Update () {
        if (PlayerData.getSound() == 0)
        {
            keep = false;
        }
        if (! keep)
        {
            Destroy(gameObject);
        }
    }

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);

        }
        else
        {
            instance = this;
            if (!keep)
            {
                Destroy(gameObject);
            }
            else
            {
                DontDestroyOnLoad(this.gameObject);
            }
        }
    }

}
