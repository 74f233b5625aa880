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
			Commands.Start(args[0], d >= 0 && d + 1 < args.Length ? args[d + 1] : Path.Combine(Directory.GetCurrentDirectory(), ".hostdata"));
			if (Console.IsInputRedirected)
			{
				string line;
				while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Commands.Command(line)) { }
				// piped input ends in an instant of real time: give requests still being sent in the
				// background (Http.Post) a moment before the process ends
				Thread.Sleep(1000);
				return 0;
			}
			// typed at a terminal: frames keep running while the user types
			var lines = new BlockingCollection<string>();
			new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
			while (!Engine.QuitRequested && !lines.IsCompleted)
			{
				string line;
				if (lines.TryTake(out line, 33)) { if (!Commands.Command(line)) break; }
				else Engine.Step(1f / 30f);
			}
			return 0;
		}
	}

	// the host's typed commands (also used by the tests): Start opens an app, Command runs one line
	public static class Commands
	{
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
			GameObject go;
			int n;
			int need;
			if (MinArgs.TryGetValue(w[0], out need) && w.Length - 1 < need) { Console.WriteLine("Missing argument: " + line); return true; }
			try
			{
				switch (w[0])
				{
					case "quit": return false;
					case "load": MainAppManager.GetInstanse().LoadSceneAssetBundle(w[1]); break;
					case "click": Click(Need(w, 1, out n, w.Length)); break;
					case "send":
						go = Need(w, 1, out n, w.Length - 1);
						if (w.Length > n + 1) go.SendMessage(w[n], Arg(string.Join(" ", w.Skip(n + 1))));
						else go.SendMessage(w[n]);
						break;
					case "type": go = Need(w, 1, out n, w.Length); Type(go, string.Join(" ", w.Skip(n))); break;
					case "track": case "lose": Track(string.Join(" ", w.Skip(1)), w[0] == "track"); break;
					case "tap": Engine.Tap(F(w[1]), F(w[2])); break;
					case "drag": Engine.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? int.Parse(w[5]) : 1); break;
					case "pinch": Engine.Pinch(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
					case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
					case "wait": Engine.Run(F(w[1])); break;
					case "texts": Texts(); break;
					case "prefs": Prefs(); break;
					case "objects": foreach (GameObject g in Active()) Console.WriteLine(PathOf(g)); break;
					default: Console.WriteLine("Unknown command: " + w[0]); return true;
				}
			}
			catch (HostException e) { Console.WriteLine(e.Message); return true; }
			catch (FormatException e) { Console.WriteLine("Bad argument: " + line + " (" + e.Message + ")"); return true; }
			catch (ArgumentException e) when (w[0] == "key") { Console.WriteLine("Bad argument: " + line + " (" + e.Message + ")"); return true; }
			catch (Exception e) { LogException(e); }
			Frames(3);
			return !Engine.QuitRequested;
		}

		static readonly System.Collections.Generic.Dictionary<string, int> MinArgs = new System.Collections.Generic.Dictionary<string, int>
		{
			{ "load", 1 }, { "click", 1 }, { "send", 2 }, { "type", 1 }, { "track", 1 }, { "lose", 1 },
			{ "tap", 2 }, { "drag", 4 }, { "pinch", 4 }, { "key", 1 }, { "wait", 1 },
		};

		// an exception thrown by the game's code goes to the log, as the player does
		static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Engine.Log("Error: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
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

		static string PathOf(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}

		// the active object with this path, a path ending with it, or this name ("(Clone)" may be left out)
		static GameObject Find(string nameOrPath)
		{
			GameObject[] all = Active();
			Func<string, string> bare = s => s.Replace("(Clone)", "");
			string want = bare(nameOrPath);
			return all.FirstOrDefault(g => PathOf(g) == nameOrPath)
				?? all.FirstOrDefault(g => PathOf(g).EndsWith("/" + nameOrPath))
				?? all.FirstOrDefault(g => g.name == nameOrPath)
				?? all.FirstOrDefault(g => bare(PathOf(g)) == want || bare(PathOf(g)).EndsWith("/" + want));
		}

		// the object named by words w[start..end) (names may hold spaces: the longest run that names
		// an active object wins); next is the index of the first word after the name
		static GameObject Need(string[] w, int start, out int next, int end)
		{
			for (next = end; next > start; next--)
			{
				GameObject go = Find(string.Join(" ", w, start, next - start));
				if (go != null) return go;
			}
			throw new HostException("No active object: " + string.Join(" ", w.Skip(start)));
		}

		// a UI click: the Button's onClick when interactable, and every pointer-click handler
		static void Click(GameObject go)
		{
			Button b = go.GetComponent<Button>();
			if (b != null && b.interactable)
			{
				try { b.onClick.Invoke(); } catch (Exception e) { LogException(e); }
			}
			foreach (Component c in go.GetComponents<Component>())
			{
				IPointerClickHandler h = c as IPointerClickHandler;
				if (h == null || go == null) continue;
				try { h.OnPointerClick(new PointerEventData(EventSystem.current)); } catch (Exception e) { LogException(e); }
			}
		}

		// what the user types into an input field (the activation code, the feedback form), or the
		// value a slider is dragged to (the bunny game's difficulty)
		static void Type(GameObject go, string text)
		{
			Slider s = go.GetComponent<Slider>();
			if (s != null) { s.value = F(text); return; }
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
