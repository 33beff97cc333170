/*
 * Fades in and grows the logo while countdown runs down, then loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreenManager : MonoBehaviour
{
    public float countdown;
    public float opacity;
    public float scale;
    public GameObject logo;
    void Start()
    {
        // countdown is not set here and comes from the Inspector; at 0, the menu loads on the
        // first frame.
        opacity = 0f;
        scale = 0.3f;
    }

    void Update()
    {
        if (countdown > 0f)
        {
            if(opacity < 1)
            {
                // The steps are per frame, not per second: at 60 frames per second, opacity
                // reaches 1 after about 100 frames (about 1.7 s), and scale goes from 0.3 to 0.6
                // in about 30 frames.
                opacity += 0.01f;
            }
            if(scale < 0.6f)
            {
                scale += 0.01f;

            }
            countdown -= Time.deltaTime;
            logo.transform.localScale = new Vector2(scale, scale);
            logo.GetComponent<Image>().color = new Color(1, 1, 1, opacity);
        }else
        {
            SceneManager.LoadScene("Menu");
        }
    }
}
