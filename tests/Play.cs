using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Drives the example host with its own commands, from a clean world.</summary>
public abstract class Play : World
{
	protected Play()
	{
		Run(Host.Start);
	}

	/// <summary>Runs host commands and returns what they printed.</summary>
	protected static string Run(params string[] commands) => Run(() =>
	{
		foreach (string command in commands) Host.Execute(command);
	});

	static string Run(Action action)
	{
		TextWriter original = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(original); }
		return output.ToString();
	}

	protected static string Scene => SceneManager.GetActiveScene().name;

	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	protected static GameObject Root(string name) => Engine.Roots.FirstOrDefault(go => go.name == name);

	protected static void ToMenu() => Run("frames 125");

	/// <summary>From the menu into the game, the tutorial already played.</summary>
	protected static LevelManagerController ToGame()
	{
		PlayerData.TutorialHasBeenPlayed();
		ToMenu();
		Run("click MenuManager LoadScene test", "frames 2");
		return Find<LevelManagerController>();
	}
}
