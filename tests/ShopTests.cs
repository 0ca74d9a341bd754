/*
 * Tests the shop: buying and selecting ball themes with coins, the theme a run then uses, and the
 * daily ad reward with its counter.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest {

	static ShopView OpenShop () {
		Start ();
		Tap ("MainMenuView", "Shop");
		return Assert.IsType<ShopView> (MyCanvas.Main.CurrentView);
	}

	[Fact]
	public void BuyingTakesCoinsOrAsksForMore () {
		GameData.Coin = 150;
		ShopView shop = OpenShop ();
		// Opening the shop hides the banner.
		Assert.Contains ("TJGDTUnion.ShowBanner(False)", Output);
		shop.themeItems[1].Click ();
		// Buying item 1 with 150 coins leaves 50, sets OwnThemes to 3 and selects theme 2.
		Assert.Equal (50, GameData.Coin);
		Assert.Equal (3, GameData.OwnThemes);
		Assert.Equal (2, GameData.SelectTheme);
		Assert.True (shop.themeItems[1].selectedGO.activeSelf);
		Assert.False (shop.themeItems[0].selectedGO.activeSelf);
		Assert.Equal ("50", shop.coinText.text);
		shop.themeItems[2].Click ();
		Engine.Run (1);
		// With 50 coins item 2 opens the no-coin tip and changes nothing; item 0, already owned,
		// is then selected without a charge.
		Assert.IsType<NoCoinTipView> (MyCanvas.Main.CurrentView);
		Assert.Equal (50, GameData.Coin);
		Assert.Equal (3, GameData.OwnThemes);
		Tap ("NoCoinTipView", "No");
		Assert.IsType<ShopView> (MyCanvas.Main.CurrentView);
		shop.themeItems[0].Click ();
		Assert.Equal (1, GameData.SelectTheme);
		Assert.Equal (50, GameData.Coin);
	}

	[Fact]
	public void SelectedThemeDrawsTheNextRunsBalls () {
		GameData.OwnThemes = 15;
		GameData.SelectTheme = 8;
		Start ();
		Tap ("MainMenuView", "Mode1");
		// SelectTheme 8 with OwnThemes 15 gives ballThemeIndex 3 and the Theme3 sprite.
		Assert.Equal (3, GameControl2.Instance.ballThemeIndex);
		Assert.Equal ("Theme3", GameControl2.Instance.balls[0].image.sprite.name);
	}

	[Fact]
	public void AdRewardsAreCountedAndStopAtFivePerDay () {
		GameData.ADRewardDate = DateTime.Now.AddDays (-1);
		GameData.ADRewardCount = 5;
		ShopView shop = OpenShop ();
		// A count of 5 dated yesterday shows as (0/5), because the count covers only the current
		// day.
		Assert.Equal ("(0/5)", shop.adNumText.text);
		GameData.ADRewardCount = 4;
		shop.ADReward ();
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", "Interstitial|OnExposure|" + KeyOf ("TJGDTUnion.ShowInterstitial2"));
		// From 4, one rewarded ad adds 5 coins and reaches 5/5, which hides the ad item and
		// resizes productRect to 720 by 760.
		Assert.Equal (5, GameData.Coin);
		Assert.Equal ("(5/5)", shop.adNumText.text);
		Assert.Contains ("ShowMessage(金币+5)", Output);
		Assert.False (shop.adGO.activeSelf);
		Assert.Equal (new Vector2 (720, 760), shop.productRect.sizeDelta);
	}
}
