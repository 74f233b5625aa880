// The host: plays the Unity player's part. It starts the engine stand-in, opens the app's entry
// scene through MainAppManager, runs frames and reads typed commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length >= 2 && args[0] == "feedback-server") { FeedbackServer.Run(int.Parse(args[1])); return 0; }
			if (args.Length < 1 || (args[0] != "baike" && args[0] != "tuse"))
			{
				Console.Error.WriteLine("usage: host baike|tuse [--data DIR] | host feedback-server PORT");
				return 2;
			}
			int d = Array.IndexOf(args, "--data");
			Start(args[0], d >= 0 && d + 1 < args.Length ? args[d + 1] : Path.Combine(Directory.GetCurrentDirectory(), ".hostdata"));
			if (Console.IsInputRedirected)
			{
				string line;
				while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Command(line)) { }
				return 0;
			}
			// typed at a terminal: frames keep running while the user types
			var lines = new BlockingCollection<string>();
			new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
			while (!Engine.QuitRequested && !lines.IsCompleted)
			{
				string line;
				if (lines.TryTake(out line, 33)) { if (!Command(line)) break; }
				else Engine.Step(1f / 30f);
			}
			return 0;
		}

		// sets up the engine and opens the app's entry scene ("baike" or "tuse")
		public static void Start(string app, string dataDir)
		{
			Directory.CreateDirectory(dataDir);
			// baike is a portrait phone app, tuse a landscape one
			if (app == "tuse") Engine.Reset(dataDir, 1920, 1080); else Engine.Reset(dataDir, 1080, 1920);
			SceneKit.Install();
			MainAppManager.GetInstanse().LoadSceneAssetBundle(app == "tuse" ? "tuse_MainMenuScene_v002" : "baike_MainMenu");
			Frames(3);
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step(1f / 30f);
		}

		// runs one typed command; false when the host should stop
		public static bool Command(string line)
		{
			string[] w = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			try
			{
				switch (w[0])
				{
					case "quit": return false;
					case "load": MainAppManager.GetInstanse().LoadSceneAssetBundle(w[1]); break;
					case "click": Click(Need(w[1])); break;
					case "send":
						if (w.Length > 3) Need(w[1]).SendMessage(w[2], Arg(string.Join(" ", w.Skip(3))));
						else Need(w[1]).SendMessage(w[2]);
						break;
					case "type": Type(Need(w[1]), string.Join(" ", w.Skip(2))); break;
					case "track": case "lose": Track(w[1], w[0] == "track"); break;
					case "tap": Engine.Tap(F(w[1]), F(w[2])); break;
					case "drag": Engine.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? int.Parse(w[5]) : 1); break;
					case "pinch": Engine.Pinch(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
					case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
					case "wait": Engine.Run(F(w[1])); break;
					case "texts": Texts(); break;
					case "prefs": Prefs(); break;
					case "objects": foreach (GameObject go in Active()) Console.WriteLine(PathOf(go)); break;
					default: Console.WriteLine("Unknown command: " + w[0]); return true;
				}
			}
			catch (IndexOutOfRangeException) { Console.WriteLine("Missing argument: " + line); return true; }
			catch (HostException e) { Console.WriteLine(e.Message); return true; }
			Frames(3);
			return !Engine.QuitRequested;
		}

		class HostException : Exception { public HostException(string m) : base(m) { } }

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static object Arg(string s)
		{
			int i; float f;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
			if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
			return s;
		}

		// every active object of the scene and the kept ones, in hierarchy order
		static GameObject[] Active()
		{
			return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
				.Where(g => g.activeInHierarchy).OrderBy(PathOf, StringComparer.Ordinal).ToArray();
		}

		public static string PathOf(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}

		// the active object with this path, a path ending with it, or this name ("(Clone)" may be left out)
		public static GameObject Find(string nameOrPath)
		{
			GameObject[] all = Active();
			Func<string, string> bare = s => s.Replace("(Clone)", "");
			string want = bare(nameOrPath);
			return all.FirstOrDefault(g => PathOf(g) == nameOrPath)
				?? all.FirstOrDefault(g => PathOf(g).EndsWith("/" + nameOrPath))
				?? all.FirstOrDefault(g => g.name == nameOrPath)
				?? all.FirstOrDefault(g => bare(PathOf(g)) == want || bare(PathOf(g)).EndsWith("/" + want));
		}

		static GameObject Need(string nameOrPath)
		{
			GameObject go = Find(nameOrPath);
			if (go == null) throw new HostException("No active object: " + nameOrPath);
			return go;
		}

		// a UI click: the Button's onClick when interactable, and every pointer-click handler
		public static void Click(GameObject go)
		{
			Button b = go.GetComponent<Button>();
			if (b != null && b.interactable) b.onClick.Invoke();
			foreach (Component c in go.GetComponents<Component>())
			{
				IPointerClickHandler h = c as IPointerClickHandler;
				if (h != null && go != null) h.OnPointerClick(new PointerEventData(EventSystem.current));
			}
		}

		// what the user types into an input field (the activation code, the feedback form)
		static void Type(GameObject go, string text)
		{
			InputField f = go.GetComponent<InputField>();
			if (f == null) throw new HostException("No InputField on " + PathOf(go));
			f.text = text;
		}

		// a card comes before the camera or leaves it
		static void Track(string target, bool inView)
		{
			TrackableBehaviour[] all = Object.FindObjectsOfType<TrackableBehaviour>();
			TrackableBehaviour tb = all.FirstOrDefault(t => t.TrackableName == target) ?? all.FirstOrDefault(t => t.gameObject.name == target);
			if (tb == null) throw new HostException("No trackable: " + target);
			tb.SetInView(inView);
		}

		static void Texts()
		{
			foreach (GameObject go in Active())
			{
				Text t = go.GetComponent<Text>();
				if (t != null && t.enabled) { Console.WriteLine(PathOf(go) + ": " + t.text); continue; }
				BText bt = go.GetComponent<BText>();
				if (bt != null && bt.enabled) Console.WriteLine(PathOf(go) + ": " + bt.text);
			}
		}

		static void Prefs()
		{
			foreach (var kv in PlayerPrefs.All()) Console.WriteLine(kv.Key + "=" + kv.Value);
		}
	}
}
