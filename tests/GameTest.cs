using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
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

	/// <summary>
	/// A small local listener standing for the online board, reached through the proxy setting: it
	/// notes each URL asked and answers with the reply.
	/// </summary>
	protected sealed class Board : IDisposable {
		readonly HttpListener listener = new HttpListener();
		public readonly List<string> urls = new List<string>();
		public string reply;

		public Board(string reply) {
			this.reply = reply;
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			listener.Prefixes.Add("http://+:" + port + "/");
			listener.Start();
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			Task.Run(() => {
				while (listener.IsListening) {
					HttpListenerContext context = listener.GetContext();
					lock (urls) urls.Add(context.Request.RawUrl);
					byte[] body = System.Text.Encoding.UTF8.GetBytes(this.reply);
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			});
		}

		public void Dispose() { listener.Close(); }
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
		Assert.Empty(Engine.errors);
	}
}
