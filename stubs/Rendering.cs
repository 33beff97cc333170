// Stand-in for the engine's camera, renderers, animation and audio: no picture and no sound, the
// components keep their values. Sprites, clips and controllers are blank placeholders the host makes.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Camera maps screen points, and tests visibility, against a box around its own position that
	/// reaches orthographicSize up and down and that times the aspect left and right; the other
	/// components only store their values.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public float aspect => (float)Screen.width / Screen.height;
		public int pixelHeight => Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				centre.y + (point.y / Screen.height * 2 - 1) * orthographicSize, centre.z + point.z);
		}

		internal bool Sees(Vector3 point)
		{
			Vector3 centre = transform.position;
			return Mathf.Abs(point.x - centre.x) <= orthographicSize * aspect && Mathf.Abs(point.y - centre.y) <= orthographicSize;
		}
	}

	public class Renderer : Component
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
		public bool flipX;
	}

	public class LineRenderer : Renderer
	{
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		public AnimatorOverrideController(string name) { this.name = name; }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetBool(string name, bool value) => parameters[name] = value;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Stand-in only: the clips played, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class Canvas : Behaviour
	{
	}
}
