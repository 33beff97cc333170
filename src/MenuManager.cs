/*
 * Drives the main menu scene: it swaps which menu panel is visible, loads game scenes, and keeps
 * audio and shop button looks in step with flags stored in PlayerData. Start shows only the main
 * panel. Each navigation method then hides one panel and shows another, so the buttons that call
 * them must be wired in matching pairs. Update polls PlayerData every frame, so a change made
 * elsewhere, such as a purchase or a settings toggle, shows on the next frame without an explicit
 * refresh.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    //This in charge of each scenes , soulds, adverts, permormances.
    public GameObject mainMenu, highScores, shop, credits, settings , musicOn , musicOff , soundOff , soundOn;
    public AudioSource myAudioSource;
    public AdsManager adsManager;

    /// <summary>
    /// Normal tint given to a shop button once its purchase flag is set.
    /// </summary>
    public Color newColor;


    public Button freeBlob, noAds, unlockAll;

    private void Start()
    {
        // we get all the sounds etc..
        myAudioSource = GetComponent<AudioSource>();
        // Only the main panel starts visible; the others wait for a navigation call.
        mainMenu.SetActive(true);
        highScores.SetActive(false);
        shop.SetActive(false);
        credits.SetActive(false);
        settings.SetActive(false);
        
    }
    private void Update()
    {
        // Polled every frame, so toggling music in Settings mutes or unmutes this source on the
        // next frame; any stored value other than 1 disables it.
        if (PlayerData.getSound() == 1)
        {
            myAudioSource.enabled = true;
        }
        else
        {
            myAudioSource.enabled = false;
        }

        if (PlayerData.getAllSkins() == 1)
        {
           // ColorBlock is a struct, so it is copied, edited and written back; setting
           // freeBlob.colors.normalColor directly would not compile.
           ColorBlock cb = freeBlob.colors;
           cb.normalColor = newColor;
           freeBlob.colors = cb;
            ColorBlock cb2 = unlockAll.colors;
            cb2.normalColor = newColor;
            unlockAll.colors = cb2;
            
        }
        if (PlayerData.getNoAds() == 1)
        {
            ColorBlock cb = noAds.colors;
            cb.normalColor = newColor;
            noAds.colors = cb;
        }

    }
    public void LoadScene(string name)
    {
        //If we launch the game and havent played a single time the tutorial, we see it first. 
        if(name == "test")
        {
            // Counted before the tutorial check, so a redirect to the tutorial still counts as a
            // game played.
            GameCounter.instance.gamePlayed += 1;
            if (PlayerData.GetTutorialPlayed() == 0)
            {
                SceneManager.LoadScene("Tutorial");
            }
            else
            {
                SceneManager.LoadScene(name);
            }
        }
        else
        {
            SceneManager.LoadScene(name);
        }

    }
    public void MainToHighScore()
    {
        mainMenu.SetActive(false);
        highScores.SetActive(true);
        // Credits is hidden here as well, while the other transitions touch only the two panels
        // involved.
        credits.SetActive(false);
    }
    public void HighScoreToMain()
    {
        mainMenu.SetActive(true);
        highScores.SetActive(false);
    }
    public void MainToShop()
    {
        mainMenu.SetActive(false);
        shop.SetActive(true);

    }

    public void ShopToMain()
    {
        mainMenu.SetActive(true);
        shop.SetActive(false);
    }
    public void MainToCredits()
    {
        mainMenu.SetActive(false);
        credits.SetActive(true);
    }
    public void CreditsToMain()
    {
        mainMenu.SetActive(true);
        credits.SetActive(false);
    }
    public void SettingsToMain()
    {
        mainMenu.SetActive(true);
        settings.SetActive(false);
    }
    public void MainToSettings()
    {
        mainMenu.SetActive(false);
        settings.SetActive(true);
        // Stored flags use 0 for off and any other value for on, so each icon pair is set to match
        // before the panel is seen.
        var sound = PlayerData.getSound();
        Debug.Log("init" + sound);
        if (sound == 0)
        {
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }
        else
        {
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }
        var effects = PlayerData.getEffects();
        Debug.Log("init" + effects);
        if(effects == 0)
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
        }
        else
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
        }
    }
    public void Music()
    {
        var music = PlayerData.getSound();
        // Icons are chosen from the value read before changeSound runs: a stored 1 shows the off
        // icon, and anything else shows the on icon.
        if (music == 1)
        {
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }
        else
        {
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }
        PlayerData.changeSound();
        Debug.Log("" + music);
    }
    public void Sound()
    {
        var sound = PlayerData.getEffects();
        if (sound == 1)
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
        }
        else
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
        }
        PlayerData.changeEffects();
        Debug.Log("" + sound);
    }

    public void instagram()
    {
        Application.OpenURL("https://www.instagram.com/zenrozo/");
    }
    public void facebook()
    {
        Application.OpenURL("https://www.facebook.com/ZenroZo/");
    }
}
