// The engine's part: boots the first scene, runs frames of 1/30 s and passes typed commands on as
// the player's touches, button presses and the physics engine's trigger events.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Runner {

	const float Frame = 1f / 30f;
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static void Boot(string saveDir) {
		EngineHost.Reset();
		Screen.width = 1280;
		Screen.height = 720;
		Application.platform = RuntimePlatform.Android;
		Directory.CreateDirectory(saveDir);
		Application.persistentDataPath = Path.GetFullPath(saveDir);
		EngineHost.sceneLoader = Scenes.Load;
		EngineHost.LoadFirstScene("StartScene");
		EngineHost.RunFrame(Frame);
		EngineHost.RunFrame(Frame);
	}

	// One typed command, then one frame (wait runs frames for that long; a load adds the new
	// scene's first frame). Errors print "? …" and run no frame. False on quit.
	public static bool Run(string line) {
		var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		string rest = a.Length > 2 ? string.Join(" ", a.Skip(2)) : null;
		GameObject go = a.Length > 1 ? Find(a[1]) : null;
		float x = 0, y = 0;
		switch (a[0]) {
		case "quit":
			return false;
		case "screen":
			foreach (var root in EngineHost.SceneObjects())
				if (root.transform.parent == null && root.activeSelf && root.hideFlags == HideFlags.None) Print(root, 0);
			break;
		case "wait":
			if (a.Length < 2 || !float.TryParse(a[1], NumberStyles.Float, Inv, out x)) return Error("usage: wait SECONDS");
			for (int i = (int)Math.Round(x / Frame); i > 0; i--) EngineHost.RunFrame(Frame);
			return true;
		case "tap":
			if (a.Length < 3 || !float.TryParse(a[1], NumberStyles.Float, Inv, out x) || !float.TryParse(a[2], NumberStyles.Float, Inv, out y)) return Error("usage: tap X Y");
			EngineHost.AddTouch(new Vector2(x, y));
			break;
		case "click":
			if (go == null || a.Length < 3) return Error(a.Length < 3 ? "usage: click OBJECT METHOD [ARG]" : "no object " + a[1]);
			string word = a.Length > 3 ? string.Join(" ", a.Skip(3)) : null;
			object arg = word == null ? null : Parse(word);
			if (!Call(go, a[2], arg) && (!(arg is int || arg is float) || !Call(go, a[2], word))) return Error("no method " + a[2] + (arg == null ? "" : "(" + arg + ")") + " on " + a[1]);
			break;
		case "type":
			var field = go != null ? go.GetComponent<InputField>() : null;
			if (field == null) return Error("no input field " + (a.Length > 1 ? a[1] : ""));
			field.text = rest ?? "";
			UiEvent(go);
			break;
		case "toggle":
			var toggle = go != null ? go.GetComponent<Toggle>() : null;
			if (toggle == null || (rest != "on" && rest != "off")) return Error("usage: toggle TOGGLE on|off");
			if (toggle.isOn == (rest == "on")) break;
			toggle.isOn = rest == "on";
			UiEvent(go);
			break;
		case "hit":
			var target = a.Length > 2 ? Find(a[2]) : null;
			var collider = go != null ? go.GetComponent<Collider2D>() : null;
			if (collider == null || target == null) return Error("usage: hit OBJECT-WITH-COLLIDER OBJECT");
			target.SendMessage("OnTriggerEnter2D", collider);
			break;
		default:
			return Error("unknown command " + a[0] + " (screen, click, type, toggle, tap, hit, wait, quit)");
		}
		// A frame that loaded a scene is followed by the new scene's first frame, as on a device, so
		// the next command finds the scene started.
		for (int n = Scenes.loads, i = 0; i < 4; i++, n = Scenes.loads) {
			EngineHost.RunFrame(Frame);
			if (Scenes.loads == n) break;
		}
		return true;
	}

	// The active scene object of that name, or null.
	public static GameObject Find(string name) {
		foreach (var go in EngineHost.SceneObjects())
			if (go.name == name && go.activeInHierarchy) return go;
		return null;
	}

	static bool Error(string message) {
		Console.WriteLine("? " + message);
		return true;
	}

	static object Parse(string s) {
		int i;
		float f;
		if (int.TryParse(s, NumberStyles.Integer, Inv, out i)) return i;
		if (float.TryParse(s, NumberStyles.Float, Inv, out f)) return f;
		return s;
	}

	// A button press: the public method on the object's scripts, or else on its nearest parent's
	// that has one (the panel the button belongs to).
	static bool Call(GameObject go, string method, object arg) {
		for (var t = go.transform; t != null; t = t.parent) {
			bool called = false;
			foreach (var s in t.gameObject.GetComponentsInChildren<MonoBehaviour>()) {
				if (s.gameObject != t.gameObject || s.GetType().Assembly == typeof(MonoBehaviour).Assembly) continue;
				foreach (var m in s.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
					var p = m.GetParameters();
					if (m.Name != method || p.Length != (arg == null ? 0 : 1)) continue;
					if (arg != null && p[0].ParameterType != arg.GetType() && !(arg is int && p[0].ParameterType == typeof(float))) continue;
					m.Invoke(s, arg == null ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, Inv) });
					called = true;
					break;
				}
			}
			if (called) return true;
		}
		return false;
	}

	// The UI event a changed toggle or input field sends, as wired in the scene.
	static void UiEvent(GameObject go) {
		string method;
		if (Scenes.Events.TryGetValue(go.name, out method)) Call(go, method, null);
	}

	static void Print(GameObject go, int depth) {
		var line = new string(' ', 2 * depth) + go.name;
		var text = go.GetComponent<Text>();
		if (text != null) line += " \"" + text.text + "\"";
		var toggle = go.GetComponent<Toggle>();
		if (toggle != null) line += toggle.isOn ? " [on]" : " [off]";
		var field = go.GetComponent<InputField>();
		if (field != null) line += " [" + field.text + "]";
		var image = go.GetComponent<Image>();
		if (image != null && !image.enabled) line += " (hidden)";
		if (go.GetComponent<Button>() != null) line += " (button)";
		Console.WriteLine(line);
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf) Print(child.gameObject, depth + 1);
	}

	static void Main(string[] args) {
		Boot(args.Length > 0 ? args[0] : "save");
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			try {
				if (!Run(line)) break;
			} catch (Exception e) {
				Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
			}
		}
	}
}
