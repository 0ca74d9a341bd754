/*
 * Plays the brick-breaker mode (Mode1, run by GameControl2) through the scene engine and checks
 * what the player would see. It covers a new run's start state, a volley hitting a box and ending
 * the turn, combo praise, props, pausing, and saving and resuming a run. Most tests start from
 * StartEmptyRun so the wall holds only what the test adds. They then advance time with Engine.Run
 * and read the game's public fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoxBreakTests : SceneTest {

	[Fact]
	public void NewRunShowsOneBallOneRowAndTheHint () {
		Start ();
		Tap ("MainMenuView", "Mode1");
		GameControl2 game = GameControl2.Instance;
		Assert.IsType<GameView2> (MyCanvas.Main.CurrentView);
		Assert.Equal (1, game.passRow);
		// The single ball waits at the launch point, local (0, -385, 0).
		Assert.Equal (new Vector3 (0, -385, 0), game.balls.Single ().transform.localPosition);
		Assert.Equal ("x1", game.ballNumText.text);
		// Every box of the opening row starts with 1 or 2 hit points and sits at world y 4,
		// compared to 3 decimals.
		Assert.All (game.boxes, box => Assert.InRange (box.hp, 1, 2));
		Assert.All (game.boxes, box => Assert.Equal (4, box.transform.position.y, 3));
		// The first-run hint is shown here; the resumed run in RunIsSavedAndResumedOnTheNextEntry
		// must not show it.
		Assert.NotNull (GameObject.Find ("NewPlayControl(Clone)"));
	}

	[Fact]
	public void VolleyHitsScoresAndEndsTheTurnWithANewRow () {
		GameControl2 game = StartEmptyRun ();
		// The static Combo is zeroed so the value read after the turn comes from this volley
		// alone.
		GameControl2.Combo = 0;
		// With the run's own ball, the two added balls make three, which matches the three points
		// scored and the box being destroyed by the end of the turn.
		game.AddBall (game.shotPosition);
		game.AddBall (game.shotPosition);
		Box2 box = game.AddBox (3, 3);
		Shoot ();
		// At 0.88 s one ball has hit: the box counter shows 2, the turn's combo is 1, and the ball
		// count label is hidden while balls fly.
		Engine.Run (0.88f);
		Assert.False (game.ballNumText.gameObject.activeSelf);
		Assert.Equal ("2", box.hpText.text);
		Assert.Equal (1, game.combo);
		Engine.Run (4);
		Assert.True (box == null);
		Assert.DoesNotContain (box, game.boxes);
		Assert.Equal (3, game.score);
		// After the turn the hits are held in the static Combo (3) and the instance combo is back
		// to 0.
		Assert.Equal (3, GameControl2.Combo);
		Assert.Equal (0, game.combo);
		Assert.Equal (2, game.passRow);
		Assert.NotEmpty (game.boxes);
		// The turn adds a row: passRow goes from 1 to 2 and every box left stands at height 2.
		Assert.All (game.boxes, b => Assert.Equal (2, b.height));
		Assert.Contains ("Sound: marimba", Output);
	}

	[Fact]
	public void ThreeHitsPerBallArePraisedWithTheCombo () {
		GameControl2 game = StartEmptyRun ();
		for (int i = 0; i < 3; i++) {
			game.AddCombo ();
		}
		// Three AddCombo calls bring up the GOOD! tag and a Combo x3 tag; both are gone after one
		// second.
		Assert.Equal ("GOOD!", GameObject.Find ("EvaluateTag(Clone)").GetComponent<EvaluateTag> ().text.text);
		Assert.Equal ("Combo x3", GameObject.Find ("ComboTag(Clone)").GetComponent<ComboTag> ().text.text);
		Assert.Single (game.GetComponentsInChildren<ComboTag> ());
		Assert.Contains ("Sound: good1", Output);
		Engine.Run (1);
		Assert.Null (GameObject.Find ("EvaluateTag(Clone)"));
		Assert.Null (GameObject.Find ("ComboTag(Clone)"));
	}

	[Fact]
	public void PropsGiveABallAndACoin () {
		GameControl2 game = StartEmptyRun ();
		GameData.Coin = 0;
		game.AddProp (3, Prop.PropType.Ball);
		game.AddProp (3, Prop.PropType.Coin);
		Shoot ();
		Engine.Run (5);
		// No prop remains at height 1: the coin prop added 1 to GameData.Coin and the ball prop
		// added a second ball.
		Assert.DoesNotContain (game.props, p => p.height == 1);
		Assert.Equal (1, GameData.Coin);
		Assert.Equal (2, game.balls.Count);
		// The cast to Vector2 compares only x and y, so every ball must be back at the launch
		// point whatever its z.
		Assert.All (game.balls, b => Assert.Equal (game.shotPosition, (Vector2)b.transform.localPosition));
	}

	[Fact]
	public void PauseFreezesTheVolleyAndContinueResumesIt () {
		GameControl2 game = StartEmptyRun ();
		Shoot ();
		Engine.Run (0.3f);
		Tap ("GameView2", "Pause");
		Assert.IsType<GamePauseView2> (MyCanvas.Main.CurrentView);
		// Pause stops the volley, so the first ball's y is unchanged after two more seconds. After
		// Continue restores timeScale 1, the ball moves during Tap's one second.
		float y = game.balls[0].transform.localPosition.y;
		Engine.Run (2);
		Assert.Equal (y, game.balls[0].transform.localPosition.y);
		Tap ("GamePauseView2", "Continue");
		Assert.Equal (1, Time.timeScale);
		Assert.IsType<GameView2> (MyCanvas.Main.CurrentView);
		Assert.NotEqual (y, game.balls[0].transform.localPosition.y);
	}

	[Fact]
	public void RunIsSavedAndResumedOnTheNextEntry () {
		GameControl2 game = StartEmptyRun ();
		game.AddBox (0, 5);
		game.AddProp (6, Prop.PropType.Coin);
		Shoot ();
		Engine.Run (4);
		// Layout writes every box, prop and run counter into one string, so any difference in the
		// resumed wall fails the comparison.
		string Layout (GameControl2 g) {
			return string.Join (";", g.boxes.Select (b => b.width + "," + b.height + "," + b.hp + "," + b.transform.position))
				+ "|" + string.Join (";", g.props.Select (p => p.width + "," + p.height + "," + p.type + "," + p.transform.position))
				+ "|" + g.passRow + "," + g.score + "," + g.balls.Count + "," + g.shotPosition;
		}
		string before = Layout (game);
		Tap ("GameView2", "Pause");
		Tap ("GamePauseView2", "MainMenu");
		Assert.IsType<MainMenuView> (MyCanvas.Main.CurrentView);
		Tap ("MainMenuView", "Mode1");
		// Choosing Mode1 again builds a new controller that reloads the saved layout, with Round
		// at 2 and no first-run hint.
		Assert.NotSame (game, GameControl2.Instance);
		Assert.Equal (before, Layout (GameControl2.Instance));
		Assert.Equal (2, GameControl2.Round);
		Assert.Null (GameObject.Find ("NewPlayControl(Clone)"));
	}
}
