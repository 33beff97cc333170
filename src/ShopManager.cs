/*
 * Runs the skin shop screen. Start loads the saved SkinList, migrates it to the current version
 * and reads the wallet. Update redraws the shown skin each frame from sl and indexSkin, so
 * changing either is enough to refresh the display. Buying and selecting write through
 * PlayerSkinManager and then reload sl, so the screen shows what was saved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopManager : MonoBehaviour
{
    public AdsManager ads;
    public Sprite[] spriteList;
    public SpriteRenderer skinDisplay;
    public GameObject buyButton;
    public GameObject selectButton;
    public GameObject equiped;
    public Text money;
    public Text price;
    public Sprite basic;

    public int playerMoney;
    public SkinList sl;
    public PlayerSkin toDisplay;
    public int indexSkin;

    public bool update;

    void Start()
    {
        sl = PlayerSkinManager.LoadSkins();
        // Rebuilds the list when its saved version differs from PlayerData.getVersion, keeping
        // unlocked and selected state by index.
        sl.UpdateVersion(PlayerData.getVersion());
        playerMoney = Wallet.LoadWallet();
        indexSkin = 0;
        update = false;
    }

    void Update()
    {
        // spriteList must be ordered like the wardrobe, with one sprite per index.
        toDisplay = sl.wardrobe[indexSkin];

        money.text = string.Empty + playerMoney;
        price.text = "Price : " + toDisplay.getPrice();
        skinDisplay.sprite = spriteList[indexSkin];

        if (toDisplay.isUnlocked() == true)
        {
            buyButton.SetActive(false);
            selectButton.SetActive(true);
            if (toDisplay.isSelected() == true)
            {
                equiped.SetActive(true);
            } else
            {
                equiped.SetActive(false);
            }
        }
        else
        {
            buyButton.SetActive(true);
            selectButton.SetActive(false);
            equiped.SetActive(false);
        }
    }

    public void buySkin()
    {
        if(toDisplay.isUnlocked() == false)
        {
            if(playerMoney >= toDisplay.getPrice())
            {
                Debug.Log("You bought the skin ");
                toDisplay.unlock();
                // The skin file is written before the wallet is charged with the negated price;
                // then both are reloaded. Example: with 100 coins, a skin priced 30 leaves 70.
                PlayerSkinManager.UpdateSkins(toDisplay, indexSkin);
                Wallet.UpdateWallet(- toDisplay.getPrice());
                playerMoney = Wallet.LoadWallet();
                sl = PlayerSkinManager.LoadSkins();
                toDisplay = sl.wardrobe[indexSkin];
            }
            else
            {
                Debug.Log("Not enough money, price is: " + toDisplay.getPrice());
            }
        }
        else
        {
            Debug.Log("Already Bought");
        }
    }

    public void selectSkin()
    {
        if(toDisplay.isSelected() == false)
        {
            Debug.Log("You selected skin n° : " + indexSkin);
            // select does nothing on a locked skin, and then the merge below selects nothing. In
            // the file, selecting this index also unselects every other unlocked skin.
            toDisplay.select();
            PlayerSkinManager.UpdateSkins(toDisplay, indexSkin);
            sl = PlayerSkinManager.LoadSkins();
        }
        else
        {
            Debug.Log("Already Selected");
        }
    }

    public void nextSkin()
    {
        // Keeps indexSkin within 0 to nb_skins - 1, with no wrap-around.
        if(indexSkin+ 1 < sl.nb_skins)
        {
            indexSkin++;
        }
    }

    public void previousSkin()
    {
        if(indexSkin - 1 >= 0)
        {
            indexSkin--;
        }
    }

    public void displayAds()
    {
        ads.displayAdsExtraCash();
        // The wallet is read again after a fixed 2 seconds. Invoke finds the method by its name,
        // so renaming updateMoney breaks this call.
        Invoke("updateMoney", 2f);
    }
    
    public void updateMoney()
    {
        playerMoney = Wallet.LoadWallet();
    }

    public void invokeUpdateSkins()
    {
        // The same by-name Invoke; updateSkins runs 5 seconds later.
        Invoke("updateSkins", 5f);
    }

    public void updateSkins()
    {
        sl = PlayerSkinManager.LoadSkins();
        // toDisplay is refreshed only when the saved list is marked premiumGame; sl itself is
        // reloaded either way.
        if (sl.premiumGame == true)
        {
            sl = PlayerSkinManager.LoadSkins();
            toDisplay = sl.wardrobe[indexSkin];
            Debug.Log("Done updating");
        }
    }
}
