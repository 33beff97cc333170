/*
 * The serializable wardrobe written to skin.dat: a fixed default list of skins, its count, the
 * data version it was built for and whether everything was unlocked. Changes arrive as per-index
 * merges through updateSkins, which copies a skin's set flags onto the entry at that index.
 * selectSkin clears the selection on every other unlocked skin.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkinList {

    public List<PlayerSkin> wardrobe = new List<PlayerSkin>();
    /// <summary>
    /// Cached from wardrobe.Count; the loops here use it as their bound instead of the list's
    /// count.
    /// </summary>
    public int nb_skins;
    public int actualVersion;
    public bool premiumGame;


    public SkinList(int version)
    {
       
        actualVersion = version;
        premiumGame = false;
        // Index 0 starts unlocked and selected, so a new player has a skin equipped; prices rise
        // with the index.
        wardrobe.Add(new PlayerSkin("Pink", 1, 0, true, true));
        wardrobe.Add(new PlayerSkin("Red", 30, 1, false, false));
        wardrobe.Add(new PlayerSkin("Orange", 30, 2, false, false));
        wardrobe.Add(new PlayerSkin("YellowMat", 30, 3, false, false));
        wardrobe.Add(new PlayerSkin("Yellow", 50, 4, false, false));
        wardrobe.Add(new PlayerSkin("Chemical Green", 50, 5, false, false));
        wardrobe.Add(new PlayerSkin("Green", 50, 6, false, false));
        wardrobe.Add(new PlayerSkin("Turquoise", 60, 7, false, false));
        wardrobe.Add(new PlayerSkin("Light Blue", 60, 8, false, false));
        wardrobe.Add(new PlayerSkin("Blue", 60, 9, false, false));
        wardrobe.Add(new PlayerSkin("Light Purprle", 70, 10, false, false));
        wardrobe.Add(new PlayerSkin("Pink Flash", 70, 11, false, false));
        wardrobe.Add(new PlayerSkin("Violet", 70, 12, false, false));
        wardrobe.Add(new PlayerSkin("Gray", 70, 13, false, false));
        wardrobe.Add(new PlayerSkin("Ghost", 90, 14, false, false));
        nb_skins = wardrobe.Count;
    }

    public void UpdateVersion(int newVersion)
    {
        if(actualVersion != newVersion)
        {
            // Builds a fresh default list and copies the old flags onto it by index, so skins
            // added at the end start locked and existing ones keep their state. Example: an old
            // 10-skin list migrated to this 15-skin list keeps indices 0 to 9 and adds 10 to 14
            // locked.
            SkinList sl = new SkinList(newVersion);
            for(int i = 0; i < nb_skins; i++)
            {
                sl.updateSkins(wardrobe[i], i);
            }
            // premiumGame unlocks every skin in the new list again, including the ones just added.
            if(premiumGame == true)
            {
                sl.UnlockAll();
            }
            wardrobe = sl.wardrobe;
            nb_skins = sl.nb_skins;
            actualVersion = newVersion;
            Debug.Log("Updated to version " + newVersion);
        }
    }

    public void UnlockAll()
    {
        // Sets premiumGame so that UpdateVersion repeats the unlock after a migration.
        premiumGame = true;
        for(int i = 0; i < nb_skins; i++)
        {
            unlockSkin(i);
        }
    }

    public void unlockSkin(int i)
    {
        // Out-of-range indices are ignored rather than throwing.
        if(i >= 0 && i < nb_skins)
        {
            wardrobe[i].unlock();
        }
    }

    public void selectSkin(int i)
    {
        if(i >= 0 && i < nb_skins) {
            // Only unlocked skins change state. If index i is locked, every other unlocked skin is
            // still unselected, which leaves none selected.
            for(int j = 0; j < nb_skins; j++)
            {
                if (j != i)
                {
                    wardrobe[j].unselect();
                }
                else
                {
                    wardrobe[j].select();
                }
            }
        }
    }

    public PlayerSkin GetSelected()
    {
        for (int i = 0;i < nb_skins; i++)
        {
            if (wardrobe[i].isSelected())
            {
                return wardrobe[i];
            }
        }
        // Returns null when nothing is selected; GetIndex returns -1 in the same case.
        return null;
    }
    
    public int GetIndex()
    {
        for (int i = 0; i < nb_skins; i++)
        {
            if (wardrobe[i].isSelected())
            {
                return i;
            }
        }
        return -1;
    }

    public int skinPrice(int i)
    {
        // Has no bounds check, unlike unlockSkin.
        return wardrobe[i].getPrice();
    }

    public void updateSkins(PlayerSkin ps, int i)
    {
        // Only true flags are copied: passing a skin that is locked or unselected does not lock or
        // unselect the stored entry.
        if(ps.isUnlocked() == true)
        {
            unlockSkin(i);
        }
        if(ps.isSelected() == true)
        {
            selectSkin(i);
        }
    }
}
