using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: a new prefs file, no objects, the game's singletons cleared,
/// the board's address sent to a closed local port, the log captured. A test fails if any of the
/// game's messages threw.
/// </summary>
public abstract class GameTest : IDisposable {
	protected const float Frame = 1f / 30f;
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.GetTempFileName();

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
		Restart();
		UnityEngine.Random.InitState(7);
		Console.SetOut(log);
	}

	/// <summary>A new start of the game on the same prefs file.</summary>
	protected static void Restart() {
		foreach (FieldInfo f in typeof(GlobalSaveData).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene("Loading");
	}

	protected static void Wait(float seconds) {
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Step(Frame);
	}

	/// <summary>From the start to the Game scene, then through the 3-2-1 countdown.</summary>
	protected static void StartRun() {
		Wait(0.2f);
		SceneManager.LoadScene("Game");
		Wait(3.2f);
	}

	protected static T Find<T>() where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectsOfType<T>().First();
	}

	protected static T Field<T>(object target, string name) {
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
		Assert.Empty(Engine.errors);
	}
}
