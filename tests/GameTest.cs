// Test base: each test boots a scene as the host does, from its own empty save folder, and reads the log.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected GameTest() { Console.SetOut(log); }

	protected void Boot(string scene = "GameScene") { Shell.Boot(scene, saveDir); }
	// Host commands, one a line, as a user would type them.
	protected void Do(params string[] lines) { foreach (var l in lines) Shell.Execute(l); }
	protected GameObject Find(string name) { return Shell.Find(name); }
	protected T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	protected string TextOf(string name) { return Get<Text>(name).text; }
	protected string Log { get { return log.ToString(); } }
	protected PersistentObjectData Save { get { return DataManager.Instance.persistentObject; } }

	// From the garage: the level select with the current car, then level button N (1-6) until the countdown ends.
	protected void PlayLevel(int button)
	{
		Do("tap PlayButton", "wait 1", "tap Level" + button, "wait 1", "tap StartIndications", "wait 1");
		if (button == 1) Do(Find("PoliceTutorial") != null ? "tap PoliceTutorial" : "tap CriminalTutorial");
		Do("wait 3");
	}

	// In a cop level: throttle up, then two rams a second apart wreck the only criminal and win.
	protected void RamToWin()
	{
		Do("press Throttle", "wait 2", "collide Player Criminal1", "wait 1", "collide Player Criminal1", "wait 2");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
		try { Directory.Delete(saveDir, true); } catch (IOException) { }
	}
}
