// Stand-in for the Unity engine (its 4.x API), not the engine itself: the built-in components and
// assets. Nothing is drawn or heard; each holds or records what it is given, so that the example
// can print what was shown and played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>The camera on the object tagged "MainCamera".</summary>
		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}
	}

	public sealed class Rigidbody : Component { }

	public sealed class Material
	{
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0, 0); }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : new Vector2(1, 1); }

		internal Material Copy()
		{
			Material m = new Material();
			m.color = color;
			foreach (var kv in offsets) m.offsets[kv.Key] = kv.Value;
			foreach (var kv in scales) m.scales[kv.Key] = kv.Value;
			return m;
		}
	}

	/// <summary>Each renderer has its own material, and so does each copy of it.</summary>
	public sealed class Renderer : Component
	{
		public Material material = new Material();

		internal override void CopyFrom(Component source, Func<object, object> map) { material = ((Renderer)source).material.Copy(); }
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public sealed class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; ints.TryGetValue(name, out v); return v; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			Animator a = (Animator)source;
			foreach (var kv in a.ints) ints[kv.Key] = kv.Value;
			foreach (var kv in a.bools) bools[kv.Key] = kv.Value;
		}
	}

	/// <summary>A blank placeholder for a sound: only its name.</summary>
	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>A blank placeholder for a GUI skin: only its name.</summary>
	public sealed class GUISkin : Object
	{
		public GUISkin(string name) { this.name = name; }
	}

	/// <summary>Plays nothing: each clip started is recorded in Engine.Sounds.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		float level = 1;

		public float volume { get { return level; } set { level = Mathf.Clamp(value, 0, 1); } }
		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip clip) { Engine.Heard(clip); }
		public void Play() { isPlaying = true; Engine.Heard(clip); }
		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Heard(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Engine.Heard(clip); }

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			level = ((AudioSource)source).level;
		}
	}
}
