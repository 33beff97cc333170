/*
 * Keeps a ten-entry ranking in highscore.sav under Application.persistentDataPath. The binary
 * layout is an int header of 10, then ten length-prefixed name strings, each followed by an int
 * score. LoadHighscore first writes a default file if none exists and then reads it.
 * UpdateHighscore loads, inserts the new score, and overwrites the whole file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class HighscoreManager 
{	
    public static void UpdateHighscore(ScorePair s) 
    {
		Debug.Log("Updating");
		Ranking ranking = LoadHighscore();
		Ranking newRanking = ranking.updateRanking(s);
		// FileMode.Create truncates the existing file. LoadHighscore has already closed its
		// handle, so the file can be reopened here.
		FileStream file = new FileStream(Application.persistentDataPath 
		                                 + "/highscore.sav", FileMode.Create);
		
		WriteRanking(file, newRanking);
		
		file.Close();
	}
	
	public static Ranking LoadHighscore() 
	{
		InitializeHighscore();
		Ranking data = new Ranking();
		using FileStream file = File.Open(Application.persistentDataPath + "/highscore.sav", FileMode.Open);
		Debug.Log("Loading Highscores ...");
		data = ReadRanking(file);
		Debug.Log("Loaded");
		file.Close();
		return data ;
	}
	
	public static void InitializeHighscore() 
	{
		if (!File.Exists(Application.persistentDataPath + "/highscore.sav"))
		{
			Debug.Log("Initializing");
			FileStream file = new FileStream(Application.persistentDataPath 
			                                 + "/highscore.sav", FileMode.CreateNew);
			WriteRanking(file, new Ranking()); 
			file.Close(); 
		}	
	}

	private static void WriteRanking(Stream stream, Ranking ranking)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(10);
		for (int i = 1; i <= 10; i++)
		{
			ScorePair pair = ranking.getRank(i);
			// A null name is stored as an empty string, because BinaryWriter cannot write null
			// strings.
			writer.Write(pair.getName() ?? "");
			writer.Write(pair.getScore());
		}
		writer.Flush();
	}

	private static Ranking ReadRanking(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// A file shorter than the 4-byte header, or one whose header is not 10, yields a default
		// Ranking instead of a read.
		if (stream.Length < 4 || reader.ReadInt32() != 10)
		{
			return new Ranking();
		}

		ScorePair[] pairs = new ScorePair[10];
		for (int i = 0; i < 10; i++)
		{
			string name = reader.ReadString();
			int points = reader.ReadInt32();
			pairs[i] = new ScorePair(name, points);
		}
		return new Ranking(pairs);
	}
}
