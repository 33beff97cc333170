/*
 * Shows Unity Ads videos: an unrewarded quick ad, and rewarded videos that either revive the
 * player or grant cash. A revive works by writing straight into the LevelManagerController's
 * fields: the canvases, countdown, player position and velocity, and the restartAd and dead flags.
 * Players whose PlayerData.getNoAds() is nonzero get the revive without watching, but it still
 * needs an ad to be ready. Each path that actually shows an ad also zeroes the shared
 * GameCounter's gamePlayed and score. The no-ads revive does not zero them.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
	public LevelManagerController theLevelManager;


    // Start is called before the first frame update
    void Start()
    {
    	// displayAdsExtraLife and ExtraLife dereference this, so Start must have run before either
    	// is called.
    	theLevelManager = FindObjectOfType<LevelManagerController>();


        if (Advertisement.isSupported)
    	{
    		// The second argument turns on Unity Ads test mode.
    		Advertisement.Initialize("YOUR_GAME_ID", true);
    	}
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void displayQuickAd()
    {
    	// The quick ad has no callback, so the counters below are reset as soon as it is shown,
    	// whatever the viewer does.
    	if(Advertisement.IsReady() && PlayerData.getNoAds() == 0)
    	{
    		Advertisement.Show("video");

    		GameCounter.instance.gamePlayed = 0;
			GameCounter.instance.score = 0;
    	}
    }

    public void displayAdsExtraLife()
    {

    	// restartAd gates the revive, and both revive paths clear it, so one death allows one
    	// revive until the level manager sets the flag again.
    	if(theLevelManager.restartAd && Advertisement.IsReady())
		{
			if(PlayerData.getNoAds() == 0)
			{
				var options = new ShowOptions {resultCallback = HandleAdResultExtraLife };
 				Advertisement.Show("rewardedVideo", options);
			}
			else
			{
				ExtraLife();
			}

		}
    }

    public void displayAdsExtraCash()
    {
    	// Cash ads are offered only while PlayerData.getAllSkins() is 0.
    	if(Advertisement.IsReady() && PlayerData.getAllSkins() == 0)
		{
			var options = new ShowOptions {resultCallback = HandleAdResultExtraCash };
 			Advertisement.Show("rewardedVideo", options);

		}
    }

    /// <summary>
    /// Mirrors the Finished branch of HandleAdResultExtraLife, minus the GameCounter reset.
    /// </summary>
    void ExtraLife()
    {
    	Debug.Log("Give Player reward");

    	//put player back in game
		theLevelManager.canvasInGame.gameObject.SetActive(true);
		theLevelManager.canvasEnd.gameObject.SetActive(false);
		theLevelManager.countdown = theLevelManager.countdownLength;
		theLevelManager.isInvisible = false;

		theLevelManager.thePlayer.gameObject.SetActive(true);
		theLevelManager.thePlayer.transform.position = theLevelManager.MiddleWall();

		// Sends the player left at speed 5 and keeps its current vertical speed. The next line
		// copies the same vector into direction.
		theLevelManager.thePlayer.myRigidbody.velocity = new Vector3(-5,theLevelManager.thePlayer.myRigidbody.velocity.y , 0f);
		theLevelManager.thePlayer.direction = new Vector3(-5 ,theLevelManager.thePlayer.myRigidbody.velocity.y , 0f); 

		theLevelManager.restartAd = false;
		theLevelManager.dead = false;
    }

    /// <summary>
    /// Only Finished grants the revive. Skipped and Failed leave the player dead and restartAd
    /// still true, so the revive can be tried again.
    /// </summary>
    void HandleAdResultExtraLife(ShowResult result)
	{
		switch (result)
 		{
			 case ShowResult.Finished:
				 Debug.Log ("Give Player reward");

				 //put player back in game
				theLevelManager.canvasInGame.gameObject.SetActive(true);
				theLevelManager.canvasEnd.gameObject.SetActive(false);
				theLevelManager.countdown = theLevelManager.countdownLength;
				theLevelManager.isInvisible = false;
				theLevelManager.thePlayer.gameObject.SetActive(true);
				theLevelManager.thePlayer.transform.position = theLevelManager.MiddleWall();

				theLevelManager.thePlayer.myRigidbody.velocity = new Vector3(-5,theLevelManager.thePlayer.myRigidbody.velocity.y , 0f);
				theLevelManager.thePlayer.direction = new Vector3(-5 ,theLevelManager.thePlayer.myRigidbody.velocity.y , 0f); 

				theLevelManager.restartAd = false;
				theLevelManager.dead = false;

				GameCounter.instance.gamePlayed = 0;
            	GameCounter.instance.score = 0;

				 break;
			 case ShowResult.Skipped:
				 Debug.Log ("PLayer didn't show the entire ad" );
				 break;
			 case ShowResult.Failed:
				 Debug.Log ("The ad was not displayed");
				 break;
		}
   	}

   	void HandleAdResultExtraCash(ShowResult result)
	{
		switch (result)
 		{
			 case ShowResult.Finished:
				 Debug.Log ("Give Player reward");

				 // Passes 10 to Wallet.UpdateWallet only after a finished view.
				 Wallet.UpdateWallet(10);

				GameCounter.instance.gamePlayed = 0;
            	GameCounter.instance.score = 0;
				 break;
			 case ShowResult.Skipped:
				 Debug.Log ("PLayer didn't show the entire ad" );
				 break;
			 case ShowResult.Failed:
				 Debug.Log ("The ad was not displayed");
				 break;
		}
   	}
}
