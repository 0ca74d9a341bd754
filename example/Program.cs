/*
 * Drives the game without a player: BuildScene creates the canvas and the SDK objects,
 * Engine.Run(1) advances it, and Main then reads standard input one line at a time. Each line is
 * either a command (wait, touch, key, pause, resume, quit, look) or an object name, a message and
 * an optional argument for Engine.Send. After every command except quit, the current view's texts
 * are printed. Input ends at end of file or on quit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part as the host. It builds the start scene, runs it, and takes commands from
/// standard input (see README.md).
/// </summary>
public static class Program {

	public static void BuildScene () {
		GameObject canvas = new GameObject ("Canvas");
		// The canvas is scaled by 0.01, so look multiplies world positions by 100 to print canvas
		// units: a text at world x 0.42 prints as 42.
		canvas.transform.localScale = Vector3.one * 0.01f;
		canvas.AddComponent<MyCanvas> ();
		new GameObject ("TJSDK").AddComponent<TJSDK> ();
		new GameObject ("TJGDTUnion").AddComponent<TJGDTUnion> ();
		new GameObject ("TJHomeWatcherReceiver").AddComponent<TJHomeWatcherReceiver> ();
		TJUMSocial social = new GameObject ("TJUMSocial").AddComponent<TJUMSocial> ();
		social.Icon = new Texture2D (64, 64);
		social.ShareImage = new Texture2D (360, 640);
		new GameObject ("UmengManager").AddComponent<UmengManager> ();
	}

	static void Main () {
		BuildScene ();
		Engine.Run (1);
		Show ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			// The line splits into at most three parts, so the third part keeps its spaces: "Obj
			// Say hello there" gives p[2] = "hello there".
			string[] p = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0) {
				continue;
			}
			switch (p[0]) {
			case "wait":
				Engine.Run (float.Parse (p[1], CultureInfo.InvariantCulture));
				break;
			case "touch":
				Engine.Touch (float.Parse (p[1], CultureInfo.InvariantCulture), float.Parse (p[2], CultureInfo.InvariantCulture));
				break;
			case "key":
				Engine.SetKey (Enum.Parse<KeyCode> (p[1]));
				// One frame runs so that the key just set is read.
				Engine.Frame ();
				break;
			case "pause":
			case "resume":
				Engine.Broadcast ("OnApplicationPause", p[0] == "pause");
				break;
			case "quit":
				Engine.Broadcast ("OnApplicationQuit", null);
				return;
			case "look":
				foreach (Text text in MyCanvas.Main.GetComponentsInChildren<Text> ()) {
					Vector3 pos = text.transform.position * 100;
					Console.WriteLine (PathOf (text.transform) + " (" + Math.Round (pos.x) + ", " + Math.Round (pos.y) + ") = " + text.text);
				}
				break;
			default:
				if (p.Length < 2) {
					Console.WriteLine ("Unknown command: " + line);
				} else {
					// With no third part, ElementAtOrDefault passes null as the argument.
					Engine.Send (p[0], p[1], p.ElementAtOrDefault (2));
				}
				break;
			}
			Show ();
		}
	}

	static void Show () {
		BaseView view = MyCanvas.Main.CurrentView;
		if (view == null) {
			Console.WriteLine ("[no view]");
			return;
		}
		Console.WriteLine ("[" + view.name + "] " + string.Join (" ", view.GetComponentsInChildren<Text> ().Select (t => t.name + "=" + t.text)));
	}

	static string PathOf (Transform t) {
		// Builds the path by recursing up to the root, giving for example "Canvas/GameView/Score".
		return t.parent == null ? t.name : PathOf (t.parent) + "/" + t.name;
	}
}
