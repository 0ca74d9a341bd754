/*
 * Wraps PlayerPrefs keys as typed properties, each read or written straight through, with a
 * default when the key is absent. SaveGameProgress flattens GameControl2's run into seven keys.
 * LoadGameProgress rebuilds balls, boxes and props from those keys and does nothing when no run
 * was saved. ClearGameProgress deletes the same keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the game keeps between runs, in PlayerPrefs: coins, bests, themes, ad counts and the saved run of the
/// second mode.
/// </summary>
public static class GameData {

	public static int Coin {
		get { return PlayerPrefs.GetInt ("Coin", 0); }
		set { PlayerPrefs.SetInt ("Coin", value); }
	}

	public static int BBTMaxRound {
		get { return PlayerPrefs.GetInt ("BBTMaxRound", 0); }
		set { PlayerPrefs.SetInt ("BBTMaxRound", value); }
	}

	public static int BBTMaxScore {
		get { return PlayerPrefs.GetInt ("BBTMaxScore", 0); }
		set { PlayerPrefs.SetInt ("BBTMaxScore", value); }
	}

	public static int BBTMaxCombo {
		get { return PlayerPrefs.GetInt ("BBTMaxCombo", 0); }
		set { PlayerPrefs.SetInt ("BBTMaxCombo", value); }
	}

	public static int Difficulty {
		get { return PlayerPrefs.GetInt ("Difficulty", 0); }
		set { PlayerPrefs.SetInt ("Difficulty", value); }
	}

	// Themes are bits: SelectTheme is one of them, OwnThemes all that were bought. The first is free.
	public static int SelectTheme {
		get { return PlayerPrefs.GetInt ("SelectTheme", 1); }
		set { PlayerPrefs.SetInt ("SelectTheme", value); }
	}

	public static int OwnThemes {
		get { return PlayerPrefs.GetInt ("OwnThemes", 1); }
		set { PlayerPrefs.SetInt ("OwnThemes", value); }
	}

	public static bool NoAds {
		get { return PlayerPrefs.GetInt ("NoAds", 0) == 1; }
		set { PlayerPrefs.SetInt ("NoAds", value ? 1 : 0); }
	}

	public static DateTime ADRewardDate {
		// Kept as a tick count in a string; with no saved value it reads as DateTime.MinValue (0
		// ticks).
		get { return new DateTime (long.Parse (PlayerPrefs.GetString ("ADRewardDate", "0"))); }
		set { PlayerPrefs.SetString ("ADRewardDate", value.Ticks.ToString ()); }
	}

	public static int ADRewardCount {
		get { return PlayerPrefs.GetInt ("ADRewardCount", 0); }
		set { PlayerPrefs.SetInt ("ADRewardCount", value); }
	}

	// True for the first share of a calendar day.
	public static bool CheakShareRewardState () {
		string today = DateTime.Now.ToString ("yyyy-MM-dd");
		if (PlayerPrefs.GetString ("ShareRewardDate") == today) {
			return false;
		}
		// Writing today's date first means a second call on the same day returns false.
		PlayerPrefs.SetString ("ShareRewardDate", today);
		return true;
	}

	/// <summary>
	/// These are the seven keys SaveGameProgress writes, and ClearGameProgress walks this list, so
	/// a new saved key must be added here too.
	/// </summary>
	static readonly string[] ProgressKeys = { "PassRow", "Score", "BallCount", "ShotX", "ShotY", "Boxes", "Props" };

	public static void SaveGameProgress () {
		GameControl2 game = GameControl2.Instance;
		PlayerPrefs.SetInt ("PassRow", game.passRow);
		PlayerPrefs.SetInt ("Score", game.score);
		PlayerPrefs.SetInt ("BallCount", game.balls.Count);
		PlayerPrefs.SetFloat ("ShotX", game.shotPosition.x);
		PlayerPrefs.SetFloat ("ShotY", game.shotPosition.y);
		// Each box is stored as width,height,hp, joined by semicolons: two boxes give for example
		// "3,5,12;0,6,4".
		PlayerPrefs.SetString ("Boxes", string.Join (";", game.boxes.Select (b => b.width + "," + b.height + "," + b.hp)));
		// The prop type is kept as its enum number (Ball 0, Coin 1).
		PlayerPrefs.SetString ("Props", string.Join (";", game.props.Select (p => p.width + "," + p.height + "," + (int)p.type)));
	}

	public static void LoadGameProgress () {
		// PassRow marks a saved run; without it nothing is loaded.
		if (!PlayerPrefs.HasKey ("PassRow")) {
			return;
		}
		GameControl2 game = GameControl2.Instance;
		int passRow = PlayerPrefs.GetInt ("PassRow");
		game.shotPosition = new Vector2 (PlayerPrefs.GetFloat ("ShotX"), PlayerPrefs.GetFloat ("ShotY"));
		for (int i = PlayerPrefs.GetInt ("BallCount"); i > 0; i--) {
			game.AddBall (game.shotPosition);
		}
		// AddBox and AddProp place an item on the current row, so each is added with its own row current.
		foreach (int[] b in Items ("Boxes")) {
			game.passRow = b[1];
			game.AddBox (b[0], b[2]);
		}
		foreach (int[] p in Items ("Props")) {
			game.passRow = p[1];
			game.AddProp (p[0], (Prop.PropType)p[2]);
		}
		// The saved passRow is restored after the loops, which overwrote it item by item.
		game.passRow = passRow;
		GameControl2.Round = passRow;
		game.score = PlayerPrefs.GetInt ("Score");
		// Colours need the restored passRow: hp 12 with passRow 6 gives 12 * 4 / 12 = grade 4, the
		// hottest.
		foreach (Box2 box in game.boxes) {
			box.ColorDown ();
		}
	}

	public static void ClearGameProgress () {
		foreach (string key in ProgressKeys) {
			PlayerPrefs.DeleteKey (key);
		}
	}

	static IEnumerable<int[]> Items (string key) {
		// An empty or missing key gives no items; each item becomes an int array of width, height,
		// then hp or prop type.
		return PlayerPrefs.GetString (key).Split (new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select (item => item.Split (',').Select (int.Parse).ToArray ());
	}
}
