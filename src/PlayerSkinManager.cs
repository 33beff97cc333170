/*
 * Keeps the SkinList in skin.dat under Application.persistentDataPath using BinaryFormatter.
 * LoadSkins creates the file with a default list on first use and then reads it. UpdateSkins loads
 * the file, merges one skin's flags into it by index and overwrites it. Because every write starts
 * from a fresh read, changes are merged into what is stored rather than replacing it with a
 * caller's list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

static public class PlayerSkinManager
{
    /// <summary>
    /// Limits deserialization to the skin types; any other type name in the file makes Deserialize
    /// throw SerializationException.
    /// </summary>
    sealed class SkinListBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(SkinList).FullName) return typeof(SkinList);
            if (typeName == typeof(PlayerSkin).FullName) return typeof(PlayerSkin);
            if (typeName == typeof(PlayerSkin[]).FullName) return typeof(PlayerSkin[]);
            // Matched by prefix because the generic type name also embeds the argument's
            // assembly-qualified name.
            if (typeName.StartsWith("System.Collections.Generic.List`1[[PlayerSkin,")) return typeof(List<PlayerSkin>);
            throw new SerializationException("Unexpected type in skin file: " + typeName);
        }
    }

    static public void UpdateSkins(PlayerSkin s, int i)
    {
        SkinList sl = LoadSkins();
        Debug.Log("Updating Skins ...");
        sl.updateSkins(s,i);
        BinaryFormatter formatter = new BinaryFormatter();
        // FileMode.Create truncates an existing file, so the whole list is written again.
        FileStream stream = new FileStream(Application.persistentDataPath + "/skin.dat", FileMode.Create);
        formatter.Serialize(stream, sl);
        Debug.Log("Updated Skins !");
        stream.Close();
    }

    static public SkinList LoadSkins()
    {
        // Ensures the file exists, so FileMode.Open below doesn't throw on first launch.
        InitializeSkins();
        Debug.Log("Loading Skins ...");
        SkinList sl;
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new SkinListBinder();
        using FileStream stream = new FileStream(Application.persistentDataPath + "/skin.dat", FileMode.Open);
        sl = formatter.Deserialize(stream) as SkinList;
        Debug.Log("Loaded skins !");
        stream.Close();
        return sl;
    }

    static public void InitializeSkins()
    {
        if (!File.Exists(Application.persistentDataPath + "/skin.dat"))
        {
            Debug.Log("Initializing skins ");
            BinaryFormatter formatter = new BinaryFormatter();
            // CreateNew is reached only after File.Exists returned false; it throws if the file
            // appears in between.
            FileStream stream = new FileStream(Application.persistentDataPath + "/skin.dat", FileMode.CreateNew);
            formatter.Serialize(stream, new SkinList(PlayerData.getVersion()));
            stream.Close();
        }
    }

    static public void UnlockAllSkins()
    {
        // The unlocks made in memory here are written back one skin at a time: each UpdateSkins
        // call rereads the file and copies that skin's flags, so the file ends with every index
        // unlocked.
        SkinList sl = LoadSkins();
        sl.UnlockAll();

        for(int i = 0; i < sl.wardrobe.Count; i++)
        {
            UpdateSkins(sl.wardrobe[i], i);
        }
    }
}
