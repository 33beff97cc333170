/*
 * Stores the game's persistent flags in PlayerPrefs as ints used as booleans (0 or 1). Each getter
 * creates its key with a default on first read and saves it, and each change method writes a new
 * value and saves at once. getVersion supplies the skin data version that SkinList compares
 * against, and changeToAllSkins also pushes the unlock into the saved skin file through
 * PlayerSkinManager.
 */
using UnityEngine;


public static class PlayerData
{

    /// <summary>
    /// Compared with SkinList.actualVersion; when they differ, ShopManager rebuilds the loaded
    /// wardrobe from the current default list.
    /// </summary>
    public static int getVersion()
    {
        return 4;
    }

    /*No Ads*/
    public static int getNoAds()
    {
        if (!PlayerPrefs.HasKey("noAds"))
        {
            PlayerPrefs.SetInt("noAds", 0);
            PlayerPrefs.Save();
            Debug.Log("Init noAds");
        }
        return PlayerPrefs.GetInt("noAds");
    }

    public static void changeToNoAds()
    {
        PlayerPrefs.SetInt("noAds", 1);
        Debug.Log("You now don't have ads anymore !");
        PlayerPrefs.Save();
    }

    /* All skins */
    public static int getAllSkins()
    {
        if (!PlayerPrefs.HasKey("allSkins"))
        {
            PlayerPrefs.SetInt("allSkins", 0);
            PlayerPrefs.Save();
            Debug.Log("Init allSkins");
        }
        return PlayerPrefs.GetInt("allSkins");
    }

    public static void changeToAllSkins()
    {
        PlayerPrefs.SetInt("allSkins", 1);
        Debug.Log("Congratulation, you unlocked everything and now the game is even more pointless !");
        PlayerPrefs.Save();

        // The PlayerPrefs flag is written first; then skin.dat is loaded, unlocked and rewritten.
        PlayerSkinManager.UnlockAllSkins();
    }

    /* Sound */
    public static int getSound()
    {
        // Sound defaults to on (1), unlike the purchase and tutorial flags, which default to 0.
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.Save();
            Debug.Log("Init soundParam");
        }
        return PlayerPrefs.GetInt("sound");
    }

    public static void changeSound()
    {
        // Any stored value other than 1 is treated as off and switched to 1.
        int actualValue = getSound();
        
        if (actualValue == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        PlayerPrefs.Save();
    }
    public static int getEffects()
    {
        // 2 marks a missing key: the first read stores and returns 1 (on), and later reads return
        // the stored 0 or 1.
        int effects = PlayerPrefs.GetInt("effects", 2);
        if (effects == 2)
        {
            PlayerPrefs.SetInt("effects", 1);
            PlayerPrefs.Save();
            return 1;
        }
        return PlayerPrefs.GetInt("effects");
    }

    public static void changeEffects()
    {
        int actualValue = getEffects();

        if (actualValue == 1)
        {
            PlayerPrefs.SetInt("effects", 0);
        }
        else
        {
            PlayerPrefs.SetInt("effects", 1);
        }
        PlayerPrefs.Save();
    }
	public static int GetTutorialPlayed()
	{
		if (!PlayerPrefs.HasKey("tuto"))
		{
			PlayerPrefs.SetInt("tuto", 0);
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetInt("tuto");
	}

	public static void TutorialHasBeenPlayed()
	{
		PlayerPrefs.SetInt("tuto", 1);
		PlayerPrefs.Save();
		
	}
}
