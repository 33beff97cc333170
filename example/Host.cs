using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The example host: loads Splash, then reads frames, swipe, click and show from standard input.</summary>
public static class Host
{
	const string Usage = "commands: frames N | swipe X1 Y1 X2 Y2 | click TYPE METHOD [ARG] | show";

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Execute(line);
		}
	}

	/// <summary>Registers the scenes and loads Splash.</summary>
	public static void Start()
	{
		Scenes.Register();
		SceneManager.LoadScene("Splash");
		Engine.Frame();
	}

	public static void Execute(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case null:
					break;
				case "frames":
					Engine.Frame(int.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "swipe":
					float[] n = words.Skip(1).Take(4).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
					Swipe(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]));
					break;
				case "click":
					Click(words[1], words[2], words.Length > 3 ? words[3] : null);
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine(Usage);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine(Usage);
		}
	}

	/// <summary>A one-finger swipe in screen pixels: began, moved, ended, a frame each.</summary>
	static void Swipe(Vector2 from, Vector2 to)
	{
		Input.SetTouch(TouchPhase.Began, from);
		Engine.Frame();
		Input.SetTouch(TouchPhase.Moved, to);
		Engine.Frame();
		Input.SetTouch(TouchPhase.Ended, to);
		Engine.Frame();
	}

	/// <summary>What a button does: the public method on the active component of that type.</summary>
	static void Click(string type, string method, string argument)
	{
		MonoBehaviour target = Engine.Active<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == type && c.enabled);
		MethodInfo info = target?.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
		if (info == null)
		{
			Console.WriteLine("no active " + type + " with a public " + method);
			return;
		}
		try
		{
			info.Invoke(target, info.GetParameters().Length == 0 ? null : new object[] { argument });
		}
		catch (TargetInvocationException e)
		{
			Console.Error.WriteLine(e.InnerException);
		}
	}

	/// <summary>The scene's name, each active root object with its position, and the active texts it holds.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject root in Engine.Roots)
		{
			Vector3 p = root.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:F2} {2:F2}", root.name, p.x, p.y));
			foreach (Text text in Engine.Active<Text>().Where(t => t.enabled && Root(t.transform) == root.transform))
			{
				Console.WriteLine("  " + text.name + ": " + text.text);
			}
		}
	}

	static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);
}
