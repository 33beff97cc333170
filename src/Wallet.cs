/*
 * Stores the coin count as one 4-byte integer in wallet.sav under the persistent data path,
 * writing 0 the first time the file is needed.
 */
using System.IO;
using UnityEngine;



public static class Wallet
{   public static int LoadWallet()
{
    // Makes sure the file exists, so the Open below can succeed on a first run.
    InitializeWallet();
    Debug.Log("Loading Wallet ...");
    using FileStream stream = new FileStream(Application.persistentDataPath +
    "/wallet.sav", FileMode.Open);
    BinaryReader reader = new BinaryReader(stream);

    int nbCoins = reader.ReadInt32();
    Debug.Log("WalletLoaded!");
    stream.Close();
    return nbCoins;
}

public static void UpdateWallet(int numberCollected)
{
    Debug.Log("Updating Wallet ...");
    // The count is read before the Create below empties the file; for example, 40 stored and 5
    // collected writes 45.
    int nbCoins = LoadWallet();
    FileStream stream = new
    FileStream(Application.persistentDataPath
    + "/wallet.sav",
    FileMode.Create);
    BinaryWriter writer = new BinaryWriter(stream);

    writer.Write(nbCoins + numberCollected);
    writer.Flush();
    Debug.Log("Wallet Updated");
    stream.Close();
}
/// <summary>
/// Replaces the stored count with the given value rather than adding to it.
/// </summary>
public static void SaveWallet(int nbCoins)
{
    Debug.Log("Updating Wallet ...");
    FileStream stream = new
    FileStream(Application.persistentDataPath
    + "/wallet.sav",
    FileMode.Create);
    BinaryWriter writer = new BinaryWriter(stream);

    writer.Write(nbCoins);
    writer.Flush();
    Debug.Log("Wallet Updated");
    stream.Close();
}
public static void InitializeWallet()
{
    // CreateNew runs only when the file is missing, so an existing count is not reset here.
    if (!File.Exists(Application.persistentDataPath + "/wallet.sav"))
    {
        Debug.Log("Initializing...");
        FileStream stream = new FileStream(Application.persistentDataPath +
        "/wallet.sav", FileMode.CreateNew);
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(0);
        writer.Flush();
        Debug.Log("Initialized");
        stream.Close();

        
    }
    
}
}
