// Stand-in for the engine's UI and scene modules: the widgets keep their values and draw nothing;
// SceneManager loads the scenes that the host registered.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1);
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : Behaviour
	{
		public ColorBlock colors = new ColorBlock { normalColor = new Color(1, 1, 1) };
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pending;
		static Scene active;

		/// <summary>Host: the code that builds the scene of that name.</summary>
		public static void Register(string name, Action build) => scenes[name] = build;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => pending = sceneName;

		public static Scene GetActiveScene() => active;

		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			Engine.Unload();
			active = new Scene { name = name };
			Engine.Build(scenes[name]);
		}

		internal static void Clear()
		{
			pending = null;
			active = default;
		}
	}
}
