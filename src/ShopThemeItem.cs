using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ball theme in the shop, with its price and its owned and selected marks.
/// </summary>
public class ShopThemeItem : MonoBehaviour {

	public ShopView shop;
	public int theme;
	public int price;

	public Text priceText;
	public GameObject ownedGO;
	public GameObject selectedGO;

	bool Owned {
		get { return (GameData.OwnThemes & theme) != 0; }
	}

	public void Refresh () {
		priceText.text = price.ToString ();
		priceText.gameObject.SetActive (!Owned);
		ownedGO.SetActive (Owned);
		selectedGO.SetActive (GameData.SelectTheme == theme);
	}

	public void Click () {
		if (Owned) {
			GameData.SelectTheme = theme;
		} else if (GameData.Coin >= price) {
			GameData.Coin -= price;
			GameData.OwnThemes |= theme;
			GameData.SelectTheme = theme;
			shop.DoCoin ();
		} else {
			NoCoinTipView.GetInstance ();
		}
		shop.Refresh ();
	}
}
