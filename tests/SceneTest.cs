using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh world, empty saves and a fixed random seed; Start builds the start scene as the
/// program does. What the stand-ins print (the Android calls, the sounds) is kept in Output.
/// </summary>
public abstract class SceneTest : IDisposable {

	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	protected SceneTest () {
		Engine.Reset ();
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "unity-game-tests");
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (7);
		Console.SetOut (output);
	}

	public void Dispose () {
		Console.SetOut (console);
	}

	protected string Output {
		get { return output.ToString (); }
	}

	protected static void Start () {
		Program.BuildScene ();
		Engine.Run (1);
	}

	// The callback key of the newest Java call of that name, as the Java side would answer with it.
	protected string KeyOf (string javaCall) {
		return Regex.Matches (Output, Regex.Escape (javaCall) + @"\((\d+)\)").Last ().Groups[1].Value;
	}

	// Mode1 from the main menu, with the wall cleared for a known layout.
	protected static GameControl2 StartEmptyRun () {
		Start ();
		Tap ("MainMenuView", "Mode1");
		GameControl2 game = GameControl2.Instance;
		foreach (Box2 box in game.boxes.ToArray ()) {
			box.Remove ();
		}
		foreach (Prop prop in game.props.ToArray ()) {
			Object.Destroy (prop.gameObject);
		}
		Engine.Frame ();
		return game;
	}

	// Straight up from the launch point.
	protected static void Shoot () {
		Engine.Touch (360, 900);
	}

	protected static void Tap (string view, string method, string arg = null) {
		Engine.Send (view + "(Clone)", method, arg);
		Engine.Run (1);
	}
}
