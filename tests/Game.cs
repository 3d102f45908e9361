using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new game per test, joined as the example joins it, with its own PLAYERPREFS file.</summary>
public abstract class Game : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	/// <summary>Starts at the splash with that saved progress, then loads the scene as the scripts do and runs its first frame.</summary>
	protected void Start(int progress = -1, string scene = null)
	{
		File.WriteAllText(prefs, progress < 0 ? "" : "Progress=" + progress);
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Scenes.Register();
		Engine.NewGame("Splash_Screen");
		if (scene == null) return;
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
	}

	public void Dispose() { File.Delete(prefs); }

	protected string Saved { get { return File.ReadAllText(prefs).Trim(); } }
	protected static GameObject Obj(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	protected static GameObject[] All(string name) { return Engine.Objects.Where(g => g.name == name).ToArray(); }
	protected static void Run(float seconds) { Engine.Run(seconds); }
	protected static GameManagement Manager { get { return Get<GameManagement>("Game Manager"); } }
	protected static PlayerMovement Player { get { return Get<PlayerMovement>("Player"); } }

	protected static void Click(GameObject go)
	{
		go.SendMessage("OnMouseDown");
		go.SendMessage("OnMouseUp");
	}

	/// <summary>Shows each line whole, then advances past it.</summary>
	protected static void ClickThroughBriefing(int lines)
	{
		for (int i = 0; i < 2 * lines; i++) Click(Obj("Radio"));
		Engine.Frame();
	}

	protected static void RunUntil(Func<bool> done, float seconds)
	{
		for (int n = (int)(seconds * 60); n > 0 && !done(); n--) Engine.Frame();
		Assert.True(done());
	}
}
