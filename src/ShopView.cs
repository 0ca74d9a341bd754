/*
 * Coin shop. The banner ad is hidden while the shop exists and shown again when it is destroyed.
 * Start resets the daily count of ad rewards when the day changes, and Refresh updates the theme
 * items, the coin count and the rewarded-ad option. Closing the shop returns one view and
 * refreshes the settlement screen if that is where it lands.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopView : View<ShopView> {

	public ShopThemeItem[] themeItems;

	public RectTransform productRect;

	public Text coinText;
    public Text adNumText;
    public GameObject adGO;
    public GameObject skinGO;

	/// <summary>
	/// Kept so that a new coin punch can cancel the previous one.
	/// </summary>
	Tween coinTween;

	void OnDestroy(){
		base.OnDestroy ();

		TJAP.ShowBanner(true);
	}

	void Awake(){
		base.Awake ();

		TJSDK.GAEvent ("JRSD");

		TJAP.ShowBanner(false);
	}

	// Use this for initialization
	void Start () {
		base.Start ();

        // Only the date is compared, so the count resets on the first shop visit of a new calendar
        // day, and the stored date becomes now.
        if (GameData.ADRewardDate.Date < DateTime.Now.Date) {
            GameData.ADRewardDate = DateTime.Now;
            GameData.ADRewardCount = 0;
        }

        Refresh();
    }

    // Update is called once per frame
    void Update () {
		
	}

	public override void Refresh(){
		base.Refresh ();

        if (themeItems != null) {
            foreach (var item in themeItems)
            {
                item.Refresh();
            }
        }

        coinText.text = GameData.Coin.ToString ();

        // When ads are off, or 5 rewards have been used today, the ad entry is hidden, the skin
        // section moves up to y -200 and the product area shrinks to 720 by 760.
        if (!TJADSystem.ADOpen || GameData.ADRewardCount >= 5) {
            adGO.SetActive(false);
            skinGO.transform.localPosition = new Vector3(0, -200, 0);
            productRect.sizeDelta = new Vector2(720, 760);
        }

        adNumText.text = "(" + GameData.ADRewardCount + "/5)";
    }

    public override void ReturnLastView() {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.ReturnLastView(1);
            // Refreshes the settlement screen so its coin text shows coins gained in the shop.
            if (MyCanvas.Main.CurrentView is GameSettlementView2)
            {
                MyCanvas.Main.RefreshCurrentView();
            }
        });
    }

    public void DoCoin() {
        if (coinTween != null) {
            // Kills any punch still running and resets the scale, so quick repeated calls do not
            // stack the scaling.
            coinTween.Kill();
            coinText.transform.localScale = Vector3.one;
        }
        coinTween = coinText.transform.DOPunchScale(Vector3.one * 0.3f, 0.6f, 10, 1).OnComplete(() => {
            coinText.transform.localScale = Vector3.one;
        });
    }

    public void ADReward() {
        CallBackInfo callback = new CallBackInfo();
        callback.Add(CallBackManager.ADResult.发放奖励.ToString(), () => {
            // Each granted reward adds one to today's count and 5 coins; Refresh then hides the ad
            // option once the count reaches 5.
            GameData.ADRewardCount += 1;
            GameData.Coin += 5;
            Refresh();
            TJSDK.GAEvent("SDJM_SPJL_KS");
            TJSDK.GAEvent("SDJM_SPJL_KW");
            TJSDK.ShowMessage("金币+5");
        });
        callback.Add(CallBackManager.ADResult.没有广告.ToString(), () => {
            TJSDK.ShowMessage("暂无广告观看，请稍后再试");
        });
        TJAD.IncentAD(callback);

        TJSDK.GAEvent("SDJM_SPJL_DJ");
    }
}
