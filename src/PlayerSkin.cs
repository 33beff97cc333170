/*
 * Holds one skin's name, price, wardrobe index and its unlocked and selected state, and is
 * serializable so it can be written to the skin file inside SkinList.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSkin
{
    private string name;
    private int price;
    private int index;
    private bool unlocked;
    private bool selected;


    public PlayerSkin(string s, int p, int i, bool u, bool sl)
    {
        name = s;
        price = p;
        index = i;
        unlocked = u;
        selected = sl;
    }

    public PlayerSkin(int p, int i, bool u, bool sl)
    {
        name = "No Name";
        price = p;
        index = i;
        unlocked = u;
        selected = sl;
    }

    /// <summary>
    /// Unlocking is one-way; no method here clears the flag.
    /// </summary>
    public void unlock()
    {
        if(unlocked == false)
        {
            unlocked = true;
        }
    }

    /// <summary>
    /// A locked skin can't be selected, and unselect likewise leaves a locked skin untouched.
    /// </summary>
    public void select()
    {
        if(selected == false && unlocked == true)
        {
            selected = true;
        }
    }

    public void unselect()
    {
        if(selected == true && unlocked == true)
        {
            selected = false;
        }
    }

    public bool isSelected()
    {
        return selected;
    }

    public bool isUnlocked()
    {
        return unlocked;
    }

    public int getPrice()
    {
        return price;
    }

    public int getIndex()
    {
        return index;
    }
}
