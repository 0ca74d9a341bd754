using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

	[Fact]
	public void StartOpensMainMenuWithBestRoundAndCoins () {
		GameData.BBTMaxRound = 47;
		GameData.BBTMaxScore = 900;
		GameData.Coin = 12;
		Start ();
		MainMenuView menu = Assert.IsType<MainMenuView> (MyCanvas.Main.CurrentView);
		Assert.Equal ("47", menu.bestRound.text);
		Assert.Equal ("12", menu.coinText.text);
	}
}
