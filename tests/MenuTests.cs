/*
 * Checks the main menu and its view stack. It covers the saved bests and coins the menu shows,
 * going into a view and back, and fades that must finish at timeScale 0 or under repeated taps. It
 * also checks the kept sound switch, the banded share text and the ad-granted skill ball used in
 * Mode2.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

	[Fact]
	public void StartOpensMainMenuWithBestRoundAndCoins () {
		// Saves are written before Start so the menu reads them as it is built; BBTMaxScore is set
		// but no assertion reads it.
		GameData.BBTMaxRound = 47;
		GameData.BBTMaxScore = 900;
		GameData.Coin = 12;
		Start ();
		MainMenuView menu = Assert.IsType<MainMenuView> (MyCanvas.Main.CurrentView);
		Assert.Equal ("47", menu.bestRound.text);
		Assert.Equal ("12", menu.coinText.text);
	}

	[Fact]
	public void ViewStackGoesIntoAViewAndBack () {
		Start ();
		Tap ("MainMenuView", "Shop");
		Assert.IsType<ShopView> (MyCanvas.Main.CurrentView);
		// History holds the menu and the shop, so its count is 2.
		Assert.Equal (2, MyCanvas.Main.Histroy.Count);
		GameData.Coin = 30;
		Tap ("ShopView", "ReturnLastView");
		MainMenuView menu = Assert.IsType<MainMenuView> (MyCanvas.Main.CurrentView);
		// Coins changed while in the shop appear once the menu comes back, and going back leaves
		// one view and one history entry.
		Assert.Equal ("30", menu.coinText.text);
		Assert.Single (MyCanvas.Main.Views);
		Assert.Single (MyCanvas.Main.Histroy);
		Tap ("MainMenuView", "HowToPlay");
		Assert.IsType<HowToPlayView> (MyCanvas.Main.CurrentView);
		Tap ("HowToPlayView", "ReturnLastView");
		Assert.IsType<MainMenuView> (MyCanvas.Main.CurrentView);
	}

	[Fact]
	public void FadesRunWhileTheGameIsFrozen () {
		Start ();
		// Tap runs one second, so the shop opens only if the fade advances while timeScale is 0.
		Time.timeScale = 0;
		Tap ("MainMenuView", "Shop");
		Assert.IsType<ShopView> (MyCanvas.Main.CurrentView);
	}

	[Fact]
	public void TapsDuringAFadeOpenTheViewOnce () {
		Start ();
		// Three Shop messages arrive one frame apart while the first fade runs. Only one shop
		// opens, so History stays at 2.
		for (int i = 0; i < 3; i++) {
			Engine.Send ("MainMenuView(Clone)", "Shop", null);
			Engine.Frame ();
		}
		Engine.Run (1);
		Assert.IsType<ShopView> (MyCanvas.Main.CurrentView);
		Assert.Equal (2, MyCanvas.Main.Histroy.Count);
	}

	[Fact]
	public void SoundSwitchIsKeptAndSilencesTheGame () {
		Start ();
		MainMenuView menu = (MainMenuView)MyCanvas.Main.CurrentView;
		Tap ("MainMenuView", "Sound");
		Assert.False (menu.soundImage.gameObject.activeSelf);
		// The switch survives Engine.Reset and a new Start, and with sound off SoundManager.Play
		// prints nothing.
		Engine.Reset ();
		Start ();
		Assert.False (((MainMenuView)MyCanvas.Main.CurrentView).soundImage.gameObject.activeSelf);
		SoundManager.Play (SoundManager.SoundType.good1);
		Assert.DoesNotContain ("Sound: good1", Output);
	}

	[Fact]
	public void ShareTextIsBandedFromTheBestRound () {
		Start ();
		// Each best round maps to a band in the text: 47 gives 40, 12 gives 10, 120 gives 93.0.
		foreach (var (round, band) in new[] { (47, "40"), (12, "10"), (120, "93.0") }) {
			GameData.BBTMaxRound = round;
			Tap ("MainMenuView", "Share");
			Assert.Contains ("获得了" + round + "分超过了全国" + band + "%的人", Output);
		}
		// Three shares at five SetShareContent calls each make 15.
		Assert.Equal (15, Regex.Matches (Output, @"TJUMSocial\.SetShareContent").Count);
		Assert.Matches (@"TJUMSocial\.Share\(\d+\)", Output);
	}

	[Fact]
	public void AdBallFromTheMenuBecomesASkillTag () {
		Start ();
		// Argument 3 selects the Enlarge ball, and the OnExposure answer with the newest
		// ShowInterstitial2 key grants it.
		Tap ("MainMenuView", "Ad2Ball", "3");
		Assert.Equal (Ball.BallType.Enlarge, Assert.IsType<ConfirmAd2BallView> (MyCanvas.Main.CurrentView).ballType);
		Tap ("ConfirmAd2BallView", "Yes");
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", "Interstitial|OnExposure|" + KeyOf ("TJGDTUnion.ShowInterstitial2"));
		Engine.Frame ();
		Assert.IsType<MainMenuView> (MyCanvas.Main.CurrentView);
		Tap ("MainMenuView", "Mode2");
		GameView view = Assert.IsType<GameView> (MyCanvas.Main.CurrentView);
		Assert.True (view.adBallImage.gameObject.activeSelf);
		Assert.Equal ("0_0006_图层-8", view.adBallImage.sprite.name);
		Tap ("GameView", "AdBallClick");
		Assert.Equal (Ball.BallType.Enlarge, Assert.Single (SkillTag.SkillTags).ballType);
		Assert.False (view.adBallImage.gameObject.activeSelf);
		// Using the ad ball turns it into one SkillTag and sets AdBallType back to Normal; the tag
		// is gone after ten seconds.
		Assert.Equal (Ball.BallType.Normal, GameControl.AdBallType);
		Engine.Run (10);
		Assert.Empty (SkillTag.SkillTags);
	}
}
