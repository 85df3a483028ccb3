// The start: plays the engine's part. It registers the scene builders, loads Loading, and reads
// one typed command a line from standard input: wait SECONDS, press KEY, click Class.Method [arg],
// enter TEXT, show, quit. Frames last 1/30 s; log lines and scene changes are printed.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	const float Frame = 1f / 30f;

	public static void Main() {
		Scenes.Register();
		SceneManager.LoadScene("Loading");
		Engine.Step(Frame);
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			string rest = words.Length > 1 ? words[1] : "";
			try {
				Run(words[0], rest);
			}
			catch (Exception e) {
				// A failing command or handler is logged, as Unity logs a button's exception; the game goes on.
				Console.WriteLine(e is TargetInvocationException ? e.InnerException.ToString() : e.Message);
			}
		}
	}

	static void Run(string command, string rest) {
		switch (command) {
			case "wait":
				for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Frame); i > 0 && !Engine.quitting; i--) Engine.Step(Frame);
				break;
			case "press": Engine.Press(Enum.Parse<KeyCode>(rest)); break;
			case "click": Click(rest); break;
			case "enter": UnityEngine.Object.FindObjectsOfType<InputField>().First().text = rest; break;
			case "show": Show(); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + command); break;
		}
	}

	// Calls a public method of a loaded component, as a button would.
	static void Click(string call) {
		string[] parts = call.Split(' ', 2);
		string[] names = parts[0].Split('.');
		Component target = UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == names[0]);
		MethodInfo method = target?.GetType().GetMethod(names[1]);
		if (method == null) {
			Console.WriteLine("no loaded " + parts[0]);
			return;
		}
		object[] args = method.GetParameters().Select(p => Convert.ChangeType(parts[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		object result = method.Invoke(target, args);
		if (method.ReturnType != typeof(void)) Console.WriteLine(result);
	}

	// The screen as text: the visible panels in draw order, the sprites on the road, the sounds playing.
	static void Show() {
		Console.WriteLine("scene " + Engine.sceneName + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + ", time scale " + Time.timeScale);
		foreach (GameObject root in Engine.Live().Where(g => g.transform.parent == null)) ShowPanels(root);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		float y = player != null ? player.transform.position.y : 0f;
		foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()) {
			Vector3 at = sprite.transform.position;
			if (sprite.enabled && Math.Abs(at.x) < 5f && at.y > y - 6f && at.y < y + 25f) Console.WriteLine("  sprite " + sprite.name + " at " + at);
		}
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying))
			Console.WriteLine("  sound " + source.clip.name + string.Format(CultureInfo.InvariantCulture, " volume {0:F2} pitch {1:F2}", source.volume, source.pitch) + (source.loop ? " loop" : ""));
	}

	static void ShowPanels(GameObject g) {
		if (!g.activeInHierarchy) return;
		CanvasGroup group = g.GetComponent<CanvasGroup>();
		if (group != null) {
			if (group.alpha <= 0f) return;
			Console.WriteLine("  panel " + g.name + (group.alpha < 1f ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:F2})", group.alpha) : ""));
		}
		if (g.name == "Background") Console.WriteLine("  background");
		Text text = g.GetComponent<Text>();
		if (text != null && text.enabled) Console.WriteLine("    " + g.name + ": " + text.text);
		InputField field = g.GetComponent<InputField>();
		if (field != null) Console.WriteLine("    " + g.name + ": [" + field.text + "]");
		Slider slider = g.GetComponent<Slider>();
		if (slider != null) Console.WriteLine("    " + g.name + ": " + slider.value.ToString("F2", CultureInfo.InvariantCulture));
		foreach (Transform child in g.transform) ShowPanels(child.gameObject);
	}
}
