/*
 * Tests the end of a Mode1 run: the results view with best round, coins and a timed revive offer,
 * replay, reviving through an ad, and the once-a-day share reward. ReachGameOver sets passRow to 7
 * with a box left on the wall, then shoots one turn, which ends the run.
 */
using UnityEngine;
using Xunit;

public class SettlementTests : SceneTest {

	// A wall 6 rows deep: a box of the first row is left at the far right while the run reaches row 7.
	static GameSettlementView2 ReachGameOver () {
		GameControl2 game = StartEmptyRun ();
		game.AddBox (0, 50);
		// Setting passRow straight to 7 means the finished turn ends the run with 8 as the reached
		// round.
		game.passRow = 7;
		GameControl2.Combo = 0;
		Shoot ();
		Engine.Run (4);
		return Assert.IsType<GameSettlementView2> (MyCanvas.Main.CurrentView);
	}

	[Fact]
	public void GameOverOpensResultsWithBestsAndRevive () {
		GameData.BBTMaxRound = 3;
		GameSettlementView2 view = ReachGameOver ();
		Assert.Contains ("game over!", Output);
		Assert.Contains ("Sound: gameover2", Output);
		// The stored best of 3 is replaced by the reached 8.
		Assert.Equal (8, GameData.BBTMaxRound);
		Assert.Equal ("8", view.currentRound.text);
		Assert.Equal ("8", view.bestRound.text);
		Assert.Equal ("现有0", view.coinText.text);
		Assert.True (view.reviveGO.activeSelf);
		Assert.Contains ("Sound: timer", Output);
		// The PassRow save is removed at game over, so the next Mode1 starts a new run.
		Assert.False (PlayerPrefs.HasKey ("PassRow"));
		// After five seconds the revive offer is gone and the buttons are shown.
		Engine.Run (5);
		Assert.False (view.reviveGO.activeSelf);
		Assert.True (view.buttonsGO.activeSelf);
		Tap ("GameSettlementView2", "Replay");
		Assert.IsType<GameView2> (MyCanvas.Main.CurrentView);
		Assert.Equal (1, GameControl2.Instance.passRow);
		Assert.Single (GameControl2.Instance.balls);
	}

	[Fact]
	public void ReviveAdBombsTheTwoOldestRowsAndPlayGoesOn () {
		GameSettlementView2 view = ReachGameOver ();
		Tap ("GameSettlementView2", "Revive");
		// NoAD shows a message and leaves the revive offer and the view active for a second try.
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", "Interstitial|NoAD|" + KeyOf ("TJGDTUnion.ShowInterstitial2"));
		Assert.Contains ("TJAndroid.ShowMessage(暂无广告观看，请稍后再试)", Output);
		Assert.True (view.reviveGO.activeSelf);
		Assert.True (view.enabled);
		Tap ("GameSettlementView2", "Revive");
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", "Interstitial|OnExposure|" + KeyOf ("TJGDTUnion.ShowInterstitial2"));
		Engine.Frame ();
		GameControl2 game = GameControl2.Instance;
		Assert.IsType<GameView2> (MyCanvas.Main.CurrentView);
		Assert.True (game.enabled);
		// After the exposure answer no box stays below height 3, and one more turn takes passRow
		// to 9.
		Assert.DoesNotContain (game.boxes, box => box.height < 3);
		Shoot ();
		Engine.Run (4);
		Assert.Equal (9, game.passRow);
	}

	[Fact]
	public void ShareRewardIsGivenOncePerDay () {
		GameSettlementView2 view = ReachGameOver ();
		view.Share ();
		// A best of 8 gives the 5 band.
		Assert.Contains ("获得了8分超过了全国5%的人", Output);
		Engine.Send ("TJUMSocial", "OnShareResult", "onResult|" + KeyOf ("TJUMSocial.Share"));
		// The first share of the day pays 5 coins; the second pays none and shows only the success
		// message.
		Assert.Equal (5, GameData.Coin);
		Assert.Contains ("ShowMessage(分享成功，金币+5)", Output);
		Engine.Run (0.3f);
		// By 0.3 s the share button is back at scale one.
		Assert.Equal (Vector3.one, view.shareGO.transform.localScale);
		view.Share ();
		Engine.Send ("TJUMSocial", "OnShareResult", "onResult|" + KeyOf ("TJUMSocial.Share"));
		Assert.Equal (5, GameData.Coin);
		Assert.Contains ("ShowMessage(分享成功)", Output);
	}
}
