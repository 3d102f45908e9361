// The start: runs the game from Splash_Screen on the stand-in for the Unity engine and reads typed
// commands from standard input, one a line, until its end. They stand in for the mouse, the keys
// and physics contacts; the README lists them.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the engine from text: only wait advances frames, so every other command acts between
/// frames.
/// </summary>
public static class Program
{
	/// <summary>
	/// Scenes must be registered before NewGame, which loads its first scene by name at once.
	/// Output must be set first so that the first "scene:" log line is printed too.
	/// </summary>
	public static void Main()
	{
		Scenes.Register();
		Engine.Output = Console.WriteLine;
		Engine.NewGame("Splash_Screen");
		string line;
		// Runs until standard input ends. Blank lines and lines starting with # are skipped, and
		// each command is echoed after "> " so the transcript shows what caused each output.
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Command(line);
		}
	}

	static void Command(string line)
	{
		// Splits off the command word, and two splits the rest once more for two-argument
		// commands. For "touch enter Player", words[0] is "touch", rest is "enter Player" and two
		// is ["enter", "Player"].
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		string[] two = rest.Split(' ', 2);
		float x, y;
		switch (words[0]) {
		case "wait":
			// Engine.Run rounds to whole frames of 1/60 s: "wait 6" runs 360 frames, and anything
			// under half a frame runs none.
			if (Number(rest, out x)) Engine.Run(x);
			else Console.WriteLine("wait takes seconds: wait 6");
			break;
		// Both messages go out in order with no frame between them, so a script gets press and
		// release before its next Update.
		case "click": Send(rest, "OnMouseDown", "OnMouseUp"); break;
		case "hover": Send(rest, "OnMouseEnter"); break;
		case "leave": Send(rest, "OnMouseExit"); break;
		// Only sets a flag, which the next GUI.Button drawn in a later frame's OnGUI takes. A wait
		// must follow before the click happens.
		case "button": Engine.ClickNextButton(); break;
		case "gui":
			// Buttons holds only what the last frame drew, since each frame clears it before
			// OnGUI.
			Console.WriteLine(Engine.Buttons.Count == 0 ? "no buttons drawn" : string.Join("\n", Engine.Buttons.Select(b => "button " + b)));
			break;
		case "mouse":
			if (two.Length == 2 && Number(two[0], out x) && Number(two[1], out y)) {
				// Axes keep their value until set again, so GetAxis keeps returning these numbers
				// every frame until "mouse 0 0".
				Engine.SetAxis("Mouse X", x);
				Engine.SetAxis("Mouse Y", y);
			} else Console.WriteLine("mouse takes two numbers: mouse 0 -5");
			break;
		// GetButtonDown answers true for this name during the next frame only.
		case "press": Engine.Press(rest); break;
		// Only frees the cursor; no script is told.
		case "escape": Screen.lockCursor = false; break;
		case "touch":
			string[] kinds = { "enter", "stay", "exit" };
			// Builds the message name from the kind, so "enter" gives "OnTriggerEnter". The
			// message carries no collider argument.
			if (two.Length == 2 && kinds.Contains(two[0])) Send(two[1], "OnTrigger" + char.ToUpper(two[0][0]) + two[0].Substring(1));
			else Console.WriteLine("touch takes enter, stay or exit and a name: touch enter Player");
			break;
		case "list":
			Console.WriteLine("scene " + Engine.Scene + ", cursor " + (Screen.lockCursor ? "locked" : "free"));
			// GroupBy keeps first-appearance order, so names print in creation order with a count
			// for repeats, e.g. "Trooper(Clone) x3".
			foreach (var named in Engine.Objects.GroupBy(g => g.name))
				Console.WriteLine("  " + named.Key + (named.Count() > 1 ? " x" + named.Count() : ""));
			break;
		case "show":
			GameObject go = Named(rest);
			if (go != null) Show(go);
			break;
		case "sounds":
			// Clips are grouped by name and then the record is cleared, so each call reports only
			// what played since the last.
			Console.WriteLine(Engine.Sounds.Count == 0 ? "no sounds" : string.Join(", ", Engine.Sounds.GroupBy(s => s).Select(s => s.Key + (s.Count() > 1 ? " x" + s.Count() : ""))));
			Engine.Sounds.Clear();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0] + " (wait, click, hover, leave, button, gui, mouse, press, escape, touch, list, show, sounds)");
			break;
		}
	}

	static bool Number(string text, out float value)
	{
		// Invariant culture, so "0.5" parses the same under any locale.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>NAME, or NAME#K for the K-th live object of that name.</summary>
	static GameObject Named(string name)
	{
		// The suffix counts only with a name before the #: "Bullet(Clone)#2" picks the second live
		// one, while "a#b" fails to parse and is looked up whole. A failed TryParse leaves k at 0,
		// which Math.Max raises back to 1, as it does for #0 or a negative K.
		int k = 1, hash = name.LastIndexOf('#');
		string plain = hash > 0 && int.TryParse(name.Substring(hash + 1), out k) ? name.Substring(0, hash) : name;
		GameObject go = Engine.Objects.Where(g => g.name == plain).Skip(Math.Max(k, 1) - 1).FirstOrDefault();
		if (go == null) Console.WriteLine("no live object named " + name);
		return go;
	}

	/// <summary>
	/// Named reports a missing name itself, so an unknown object prints that line and gets no
	/// message.
	/// </summary>
	static void Send(string name, params string[] messages)
	{
		GameObject go = Named(name);
		foreach (string message in messages)
			if (go != null) go.SendMessage(message);
	}

	/// <summary>
	/// Prints the transform, then each text, texture and renderer component found, then every
	/// script's public instance fields.
	/// </summary>
	static void Show(GameObject go)
	{
		Transform t = go.transform;
		Console.WriteLine(go.name + (go.tag == "Untagged" ? "" : " [" + go.tag + "]") + ": position " + t.position + ", euler " + t.eulerAngles + ", scale " + t.localScale);
		GUIText guiText = go.GetComponent<GUIText>();
		if (guiText != null) Console.WriteLine("  GUIText " + Quote(guiText.text) + " " + guiText.color);
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (mesh != null) Console.WriteLine("  TextMesh " + Quote(mesh.text) + " " + mesh.color);
		GUITexture texture = go.GetComponent<GUITexture>();
		if (texture != null) Console.WriteLine("  GUITexture " + texture.color + (texture.enabled ? " shown" : " hidden") + " inset " + texture.pixelInset);
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null) {
			Material m = renderer.material;
			// A material whose texture was never offset or scaled reads back (0, 0) and (1, 1).
			Vector2 offset = m.GetTextureOffset("_MainTex"), scale = m.GetTextureScale("_MainTex");
			Console.WriteLine("  Renderer " + m.color + string.Format(" texture offset ({0:0.00}, {1:0.00}) scale ({2:0.00}, {3:0.00})", offset.x, offset.y, scale.x, scale.y));
		}
		// Only public instance fields are read by reflection, so private script state and
		// properties don't appear.
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			Console.WriteLine("  " + script.GetType().Name + " " + string.Join(", ", script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Value(f.GetValue(script)))));
	}

	/// <summary>
	/// Newlines become \n so each component stays on one output line.
	/// </summary>
	static string Quote(string text) { return "\"" + text.Replace("\n", "\\n") + "\""; }

	/// <summary>
	/// Arrays are formatted item by item, Unity objects by name, strings quoted and numbers in
	/// invariant culture. Null, or an object that compares equal to null, prints "none".
	/// </summary>
	static string Value(object value)
	{
		if (value is Array) return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Value)) + "]";
		if (value is UnityEngine.Object) return (UnityEngine.Object)value == null ? "none" : ((UnityEngine.Object)value).name;
		if (value is string) return Quote((string)value);
		return value == null ? "none" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
