/*
 * Runs one play session: score, wallet, perk timers, the invisibility countdown, pausing, settings
 * toggles, ad interstitials and the death screen. Update ticks the slow motion, score-bonus and
 * stick timers only while time is running. When slow motion ends, it restores Time.timeScale from
 * wantedTimeScale, which PauseLevel, disableAds and Start keep current. GameCounter decides when
 * an ad is shown, either in Start or in Restart. The menu flag tells disableAds whether to return
 * to play or load the Menu scene. MiddleWall picks a respawn point near the camera, and killPlayer
 * saves the score and wallet and shows the end canvas.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class LevelManagerController : MonoBehaviour
{

    public CameraController unInstancePoint;
    public CameraController instancePoint;
    public CameraController instancePointTop;    
    public CameraController instancePointBottom;

    public GameObject mainCamera;

    public bool pause;
    public float lastTimeScale;
    public float wantedTimeScale;
    public int score;
    public Text ScoreText;

    public int wallet;
    public Text moneyText;

    public bool isInvisible;
    public float countdownLength;
     public float countdown;
    public Text AlarmeCountdown;
    public Color[] colors;

    public GameObject Arrow;
    public GameObject PauseMenu;

    public GameObject [] MovingWall;
    public GameObject [] Wall;
    public Canvas canvasEnd;
    public Canvas canvasInGame;
    public Canvas canvasAds;
    public Canvas canvasSettings;

    public Text scoreEnd;
    public Text highScore;

    public bool restartAd;
    public PlayerController thePlayer;

    public int  bonusMultiplier;

    public float slowMoCountdown = 0;
    public float stickCountdown = 0;
    public GameObject stickBonusMini;
    public GameObject slowMoMini;

    public float scoreBonusCountdown = 0;
    public GameObject scoreBonusMini;
    

    public bool dead;

    public Text multiplicator;
    public Slider slider;
    public float sliderValue;

    public AdsManager adsManager;
    public GameObject firstWallRespawn;

    public bool ads;
    public bool menu;

    public GameObject musicOn;
    public GameObject musicOff;
    public GameObject soundOff;
    public GameObject soundOn;

    public Button noAds;
    public Button unlockAll;
    public Button freeLife;

    public Color newColor;



    // Start is called before the first frame update
    void Start()
    {


        adsManager = FindObjectOfType<AdsManager>();

        Time.timeScale = 1f;
        wantedTimeScale = 1.0f;
        canvasInGame.gameObject.SetActive(true);
        canvasEnd.gameObject.SetActive(false);
        PauseMenu.gameObject.SetActive(false);

        thePlayer = FindObjectOfType<PlayerController>();

        
        // After more than three games with a saved score of at least 10, about 80% of starts play
        // a quick ad. The rest freeze time and show the ad canvas until disableAds resumes the
        // game. Only that second branch resets the counters here.
        if(GameCounter.instance.gamePlayed > 3 && GameCounter.instance.score >= 10){

            ads = UnityEngine.Random.value > 0.2;

           if(ads == true){
                adsManager.displayQuickAd();
            }else{

                Time.timeScale = 0f;
                wantedTimeScale = 0f;
                canvasInGame.gameObject.SetActive(false);
                canvasAds.gameObject.SetActive(true);

                GameCounter.instance.gamePlayed = 0;
                GameCounter.instance.score = 0;
                
            }

        } 

        wallet = Wallet.LoadWallet();

        restartAd = true;

    }

    // Update is called once per frame
    void Update()
    {

        
        // A wallet of 100 or more has three digits, so the text is shrunk to fit.
        if(wallet>99){
            moneyText.fontSize = 20;
        }
        // Purchased or already used options are tinted with newColor every frame.
        if(PlayerData.getAllSkins() == 1){

            ColorBlock cb = unlockAll.colors;

             cb.normalColor = newColor;
           
            unlockAll.colors = cb;

        }

        if(PlayerData.getNoAds() == 1){

                ColorBlock cb = noAds.colors;

                cb.normalColor = newColor;
            
                noAds.colors = cb;

        }

        if(restartAd == false){

                ColorBlock cb = freeLife.colors;

                cb.normalColor = newColor;
    
                freeLife.colors = cb;

        }

        ScoreText.text = "Score : " + score;
        moneyText.text = string.Empty + wallet;

        // These countdowns are skipped while paused. They use scaled Time.deltaTime, so during
        // slow motion each one lasts longer in real time.
        if(Time.timeScale != 0){

            if(slowMoCountdown >= 0f){

            slowMoCountdown -= Time.deltaTime;  

            slowMoMini.SetActive(true);

            }else{ 

                slowMoMini.SetActive(false);

                // Slow motion is ended by restoring wantedTimeScale, and the perk flags are
                // cleared on every object slowed by the perk. This runs every frame after expiry,
                // not just once.
                Time.timeScale = wantedTimeScale;

                thePlayer.slowMoPerk = instancePoint.slowMoPerk = instancePointTop.slowMoPerk = instancePointBottom.slowMoPerk = unInstancePoint.slowMoPerk = false;
                for (int i = 0; i < MovingWall.Length; i++)
                {
                    MovingWall[i].GetComponent<MovingWall>().slowMoPerk = false;
                }
            mainCamera.GetComponent<CameraController>().slowMoPerk = false;


            }


            // While this countdown is non-negative, score gains are doubled through
            // bonusMultiplier, and the X2 label and icon are shown.
            if(scoreBonusCountdown >= 0f){

            scoreBonusCountdown -= Time.deltaTime;  

            bonusMultiplier = 2;

            multiplicator.text = "X2";

            scoreBonusMini.SetActive(true);

            }else{ 

            bonusMultiplier = 1;

            multiplicator.text = string.Empty;


            scoreBonusMini.SetActive(false);


            }


            if(stickCountdown >= 0f){

                stickCountdown -= Time.deltaTime;  

                stickBonusMini.SetActive(true); }

                else{ 

                    // Stick expiry clears the player's flag each frame the countdown is negative.
                    thePlayer.stickPerk = false;
                    
                    stickBonusMini.SetActive(false);
            }


        }

        




        // sliderValue drains toward 0 over countdownLength seconds, so the slider shows the
        // remaining fraction. The countdown is displayed before it is decremented. The dead flag
        // makes the kill happen only once.
        if(isInvisible == true){

            sliderValue-=Time.deltaTime;
            slider.value = sliderValue/countdownLength;
            AlarmeCountdown.text = string.Empty + countdown;
            countdown-=Time.deltaTime;
            if(countdown <= 0 && dead == false){
                killPlayer();
                

            }


        }else{

            slider.gameObject.SetActive(false);

        }

    }

    //Restart which count the amount time played for ads 

    public void Restart(string name){


        // Loading the "test" scene counts a played game and sets Singleton keep. Any other scene
        // clears keep and may be delayed by an ad.
        if(name == "test"){

            GameCounter.instance.gamePlayed += 1;

            Singleton.instance.keep = true;
            SceneManager.LoadScene(name);
        }else{  
           
                // Here the threshold is three or more games. In the 20% ad-canvas branch, no scene
                // is loaded. menu is set so disableAds later loads "Menu", and the counters are
                // reset.
                if(GameCounter.instance.gamePlayed >= 3 && GameCounter.instance.score >= 10){

            ads = UnityEngine.Random.value > 0.2;

                if(ads == true){

                    adsManager.displayQuickAd();

                    SceneManager.LoadScene(name);
                }else{

                    menu = true;

                    canvasEnd.gameObject.SetActive(false);
                    canvasAds.gameObject.SetActive(true);
                     canvasInGame.gameObject.SetActive(false);

                    GameCounter.instance.gamePlayed = 0;
                    GameCounter.instance.score = 0;
                    
                }

                Singleton.instance.keep = false;

                }else{

                    Singleton.instance.keep = false;
                     SceneManager.LoadScene(name);
                }

        } 
        
    }

    /// Pause Level, PauseLevel

    public void PauseLevel(){

        // Pausing saves the current time scale so that resuming restores slow motion if it was
        // active. wantedTimeScale is set to 1 on resume.
        if(pause == false){

            wantedTimeScale = 0f;
            lastTimeScale = Time.timeScale;
            pause = true;
            Time.timeScale = 0f;

            PauseMenu.SetActive(true);
            canvasInGame.gameObject.SetActive(false); 

        }else{

            pause = false;
            Time.timeScale = lastTimeScale;

            PauseMenu.SetActive(false);
            canvasInGame.gameObject.SetActive(true); 

            wantedTimeScale = 1f;

        }


    }


    /// <summary>
    /// Returns a respawn point. On a score of 0 it is firstWallRespawn. Otherwise it takes the
    /// static or moving wall whose x is nearest the camera's x, keeping the earlier wall on ties.
    /// It uses the top respawn when that point is below y 3, and the bottom one otherwise. z always
    /// comes from this object.
    /// </summary>
    public Vector3 MiddleWall()
    {

        if (score == 0)
        {
            return new Vector3(firstWallRespawn.transform.position.x, firstWallRespawn.transform.position.y, transform.position.z);
        }

        var closest = Wall[0];

        for (var i = 0; i < Wall.Length; i++)
        {

           Vector3 value = Wall[i].transform.position;

            if (Mathf.Abs(value.x - mainCamera.transform.position.x) < Mathf.Abs(closest.transform.position.x - mainCamera.transform.position.x))
            {
                closest = Wall[i];
            }
        }

        for (var i = 0; i < MovingWall.Length; i++)
        {

           Vector3 value = MovingWall[i].transform.position;

            if (Mathf.Abs(value.x - mainCamera.transform.position.x) < Mathf.Abs(closest.transform.position.x - mainCamera.transform.position.x))
            {
                closest = MovingWall[i];
            }
            
        }

        if(closest.GetComponent<WallReset>().topRespawn.transform.position.y < 3){
                return new Vector3(closest.GetComponent<WallReset>().topRespawn.transform.position.x, closest.GetComponent<WallReset>().topRespawn.transform.position.y, transform.position.z);
            
        }else{
            return new Vector3(closest.GetComponent<WallReset>().bottomRespawn.transform.position.x, closest.GetComponent<WallReset>().bottomRespawn.transform.position.y, transform.position.z);
            
        }



    }

    // killPlayer function 

    public void killPlayer(){

            // The highscore is updated before it is read back, so the rank-1 score shown below
            // already includes this run.
            HighscoreManager.UpdateHighscore(new ScorePair(score));
            Wallet.SaveWallet(wallet);

            thePlayer.gameObject.SetActive(false);
            canvasInGame.gameObject.SetActive(false); 
            canvasEnd.gameObject.SetActive(true);

            if(score > HighscoreManager.LoadHighscore().getRank(1).getScore()){
                scoreEnd.text = string.Empty + score;
                highScore.text = string.Empty + HighscoreManager.LoadHighscore().getRank(1).getScore();

            }else{

                scoreEnd.text = string.Empty + score;
                highScore.text = string.Empty + HighscoreManager.LoadHighscore().getRank(1).getScore();

            }

            // Setting dead stops Update from calling killPlayer again while the countdown stays
            // below zero.
            dead = true;


     }

     public void restartSlider(){

         slider.gameObject.SetActive(true);

         slider.value = 1f;

         // Only the slider is refilled here, and countdown keeps its current value.
         sliderValue = countdownLength;     


     }

     public void Music(){

         int music = PlayerData.getSound();

         // Icons are chosen from the value read before PlayerData.changeSound is called: a stored
         // 1 shows the off icon.
         if(music == 1){

                    musicOff.SetActive(true);
                    musicOn.SetActive(false);

         }else{

                   musicOff.SetActive(false);
                    musicOn.SetActive(true);
         }

        PlayerData.changeSound();

        Debug.Log(string.Empty + music);

         

     }

     /// <summary>
     /// Follows the same pattern as Music for sound effects: a stored 1 shows the off icon, then
     /// PlayerData.changeEffects is called.
     /// </summary>
     public void Sound(){

         int sound = PlayerData.getEffects();

         if(sound == 1){

                    soundOff.SetActive(true);
                    soundOn.SetActive(false);

         }else{

                   soundOff.SetActive(false);
                    soundOn.SetActive(true);
         }

         PlayerData.changeEffects();

         Debug.Log(string.Empty + sound);

     }


     public void SettingToPause(){
          PauseMenu.gameObject.SetActive(true);
          canvasSettings.gameObject.SetActive(false); 


     }


     public void PauseToSettings(){
          PauseMenu.gameObject.SetActive(false);

          canvasSettings.gameObject.SetActive(true); 

            int sound = PlayerData.getSound();

            Debug.Log("init" + sound);

            // When opening settings, a stored 0 shows the off icon, the reverse of the mapping
            // Music and Sound use before toggling.
            if(sound == 0){

                    musicOff.SetActive(true);
                    musicOn.SetActive(false);

         }else{

                   musicOff.SetActive(false);
                    musicOn.SetActive(true);
         }


         int effects = PlayerData.getEffects();

         Debug.Log("init" + effects);

         if(effects == 0){

                    soundOff.SetActive(true);
                    soundOn.SetActive(false);

         }else{

                   soundOff.SetActive(false);
                    soundOn.SetActive(true);
         }
         
        
    
     }


     /// <summary>
     /// Closes the ad canvas and resumes normal time. menu is false when the ad came from Start, so
     /// play continues. When it is true, the ad came from Restart and the Menu scene loads.
     /// </summary>
     public void disableAds(){

         canvasAds.gameObject.SetActive(false); 
         
         Time.timeScale = 1f;
        wantedTimeScale = 1.0f;

         if(menu == false){

            canvasInGame.gameObject.SetActive(true); 
        }else{

            SceneManager.LoadScene("Menu");
        }
     }

}
