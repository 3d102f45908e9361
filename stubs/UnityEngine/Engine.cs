// Stand-in for the Unity engine (its 4.x API), not the engine itself: the frame loop, messages,
// coroutines, scene loads, input, GUI buttons, saved prefs and the log. Engine is the host side
// that the example drives: scenes registered by name as builders, a first scene, one frame at a
// time. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelStart); } }
	}

	public static class Input
	{
		public static float GetAxis(string axisName) { float v; Engine.axes.TryGetValue(axisName, out v); return v; }
		public static bool GetButtonDown(string buttonName) { return Engine.pressed.Contains(buttonName); }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool lockCursor { get; set; }
	}

	public static class GUI
	{
		/// <summary>Back to the default (null) before each OnGUI.</summary>
		public static GUISkin skin { get; set; }

		/// <summary>Records the button with its skin; it reports a click when the host asked for one.</summary>
		public static bool Button(Rect position, string text)
		{
			Engine.Buttons.Add((skin == null ? "default" : skin.name) + ": " + text);
			bool click = Engine.clickButton;
			Engine.clickButton = false;
			return click;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
	}

	public static class Application
	{
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.loadRequest = name; }
	}

	/// <summary>
	/// Kept as key=value lines in the file that the environment variable PLAYERPREFS names, by
	/// default .playerprefs in the user's home folder; read at each start of a game.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static string path;

		internal static void Load()
		{
			path = Environment.GetEnvironmentVariable("PLAYERPREFS");
			if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
			ints.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				int at = line.LastIndexOf('='), v;
				if (at > 0 && int.TryParse(line.Substring(at + 1), out v)) ints[line.Substring(0, at)] = v;
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (var kv in ints) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key) { int v; ints.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { ints[key] = value; Save(); }
		public static void DeleteKey(string key) { ints.Remove(key); Save(); }
	}

	public static class Engine
	{
		public const float FrameTime = 1f / 60;

		sealed class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public int readyFrame;
			public double readyTime;
			public bool done;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static List<Component> pending = new List<Component>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static bool building;
		internal static string loadRequest;
		internal static int frame;
		internal static double time, levelStart;
		internal static HashSet<string> pressed = new HashSet<string>();
		static HashSet<string> pressedNext = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool clickButton;

		/// <summary>The scene loaded last.</summary>
		public static string Scene { get; private set; }
		/// <summary>The names of the clips played, oldest first.</summary>
		public static readonly List<string> Sounds = new List<string>();
		/// <summary>Skin and label of each GUI.Button drawn in the last frame.</summary>
		public static readonly List<string> Buttons = new List<string>();
		/// <summary>Scene loads, Debug.Log lines and logged exceptions since the game started.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Where the host prints each line of the log as it happens.</summary>
		public static Action<string> Output;

		/// <summary>The live objects of the scene and the ones kept through loads, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Starts a new game at that scene, with the engine's state reset and the prefs read again.</summary>
		public static void NewGame(string firstScene)
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			objects.Clear(); pending.Clear(); doomed.Clear(); routines.Clear();
			loadRequest = null; frame = 0; time = levelStart = 0;
			pressed.Clear(); pressedNext.Clear(); axes.Clear(); clickButton = false;
			Sounds.Clear(); Buttons.Clear(); Log.Clear();
			Screen.lockCursor = false;
			GUI.skin = null;
			Random.seed = Environment.TickCount;
			// The scripts print numbers with ToString (CountDown): a point before the decimals, as in the engine.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			PlayerPrefs.Load();
			Load(firstScene);
		}

		/// <summary>Makes the object with its children an asset to copy: not live, never awoken.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			Unlist(go.transform);
			return go;
		}

		static void Unlist(Transform t)
		{
			objects.Remove(t.gameObject);
			foreach (Transform c in t.children) Unlist(c);
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// <summary>GetButtonDown answers true for it in the next frame.</summary>
		public static void Press(string buttonName) { pressedNext.Add(buttonName); }
		/// <summary>The next GUI.Button drawn reports a click.</summary>
		public static void ClickNextButton() { clickButton = true; }

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
		}

		/// <summary>One frame: Start, Update, coroutines, OnGUI, the frame's Destroys, then a requested load.</summary>
		public static void Frame()
		{
			frame++;
			time = frame * (double)FrameTime;
			pressed = pressedNext;
			pressedNext = new HashSet<string>();
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour b in scripts)
				if (!b.destroyed && b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in scripts)
				if (!b.destroyed && b.enabled && b.started) Call(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed) r.done = true;
				if (!r.done && frame >= r.readyFrame && time + 1e-9 >= r.readyTime) Step(r);
			}
			routines.RemoveAll(r => r.done);
			Buttons.Clear();
			foreach (MonoBehaviour b in Scripts())
				if (!b.destroyed && b.enabled) { GUI.skin = null; Call(b, "OnGUI"); }
			foreach (Object o in doomed) {
				GameObject g = o as GameObject;
				if (g != null) { g.transform.Detach(); Kill(g); }
				else if (o is Component && !o.destroyed) { o.destroyed = true; ((Component)o).owner.components.Remove((Component)o); }
			}
			doomed.Clear();
			objects.RemoveAll(g => g.destroyed);
			pressed.Clear();
			if (loadRequest != null) {
				string name = loadRequest;
				loadRequest = null;
				Load(name);
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Print("error: scene '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (!g.transform.Root().gameObject.kept) Kill(g);
			objects.RemoveAll(g => g.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			Scene = name;
			levelStart = time;
			Print("scene: " + name);
			building = true;
			try { build(); } finally { building = false; }
			List<Component> added = pending;
			pending = new List<Component>();
			foreach (Component c in added) Awake(c);
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) Kill(t.gameObject);
		}

		/// <summary>A component added while a scene is built wakes once the whole scene stands; any other at once.</summary>
		internal static void Added(Component c)
		{
			if (building) pending.Add(c);
			else Awake(c);
		}

		static void Awake(Component c)
		{
			if (c is MonoBehaviour && !c.destroyed && !c.owner.transform.Root().gameObject.asset) Call((MonoBehaviour)c, "Awake");
		}

		internal static void Destroy(Object o)
		{
			if (o != null) doomed.Add(o);
		}

		/// <summary>Copies the hierarchy with its components and their public fields, then wakes the copy.</summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component>();
			GameObject copy = Clone(source, null, map, made);
			Func<object, object> mapper = null;
			mapper = v => {
				object m;
				if (v != null && map.TryGetValue(v, out m)) return m;
				Array a = v as Array;
				if (a == null) return v;
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(mapper(a.GetValue(i)), i);
				return b;
			};
			foreach (var kv in map)
				if (kv.Key is Component) ((Component)kv.Value).CopyFrom((Component)kv.Key, mapper);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in made) Added(c);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			GameObject g = new GameObject(source.name);
			g.tag = source.tag;
			map[source] = g;
			map[source.transform] = g.transform;
			if (parent != null) g.transform.SetParentLocal(parent);
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) {
					Component n = g.Add(c.GetType(), false);
					map[c] = n;
					made.Add(n);
				}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, g.transform, map, made);
			return g;
		}

		/// <summary>
		/// Calls a script's message (a method of that name with no arguments) if it has one. As in the
		/// engine, an exception is logged and ends that call alone.
		/// </summary>
		internal static void Call(MonoBehaviour b, string message)
		{
			Type type = b.GetType();
			string key = type.FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (m == null) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Failed(e.InnerException, key); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps, string name)
		{
			Routine r = new Routine { owner = owner, name = name, steps = steps };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == owner && r.name == name) r.done = true;
		}

		/// <summary>Runs a coroutine to its next yield: 0 waits a frame, WaitForSeconds that much game time.</summary>
		static bool Step(Routine r)
		{
			try {
				if (!r.steps.MoveNext()) return !(r.done = true);
			} catch (Exception e) {
				Failed(e, r.owner.GetType().FullName + "." + (r.name ?? "coroutine"));
				return !(r.done = true);
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.readyFrame = frame + 1;
			r.readyTime = wait == null ? 0 : time + wait.seconds;
			return true;
		}

		static void Failed(Exception e, string where) { Print("exception: " + e.GetType().Name + ": " + e.Message + " (in " + where + ")"); }

		internal static void Heard(AudioClip clip)
		{
			if (clip != null) Sounds.Add(clip.name);
		}

		internal static void Print(string line)
		{
			Log.Add(line);
			if (Output != null) Output(line);
		}
	}
}
