/*
 * Main menu. Refresh shows the sound icon, best round and coins. The buttons lead into the two
 * game modes, the shop and the tutorial through a fade. Ad2Ball opens a confirm dialog for a
 * chosen ability ball. Share posts the best round with a percentage chosen from bands. Escape
 * opens the quit dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainMenuView : View<MainMenuView> {

	public Image soundImage;

	public CanvasGroup tapInfo;

    public GameObject rewardGO, ballGO, titleGO, mode1GO;

    public Text bestRound;
    public Text coinText;

    protected void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start ()
    {
        base.Start ();
		          
        Refresh ();

        // Endless loop: the ball drops to y 75 in 0.2 s and rises to y 215 in 0.45 s, while the
        // mode-1 button gets a small inward punch during the rise; the button's scale is reset to
        // 1 when the punch completes.
        DOTween.Sequence().Append(ballGO.transform.DOLocalMoveY(75, 0.2f)).Append(ballGO.transform.DOLocalMoveY(215, 0.45f)).Join(mode1GO.transform.DOPunchScale(Vector3.one * -0.02f, 0.1f, 10, 1f).OnComplete(() =>
        {
            mode1GO.transform.localScale = Vector3.one;
        })).SetLoops(-1);
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
			TJAndroid.QuitDialog ();
		}
	}

	public override void Refresh(){
        base.Refresh();

        // The icon is visible only while sound is on.
        if (SoundManager.SoundState)
        {
            soundImage.gameObject.SetActive(true);
        }
        else {
            soundImage.gameObject.SetActive(false);
        }

        bestRound.text = GameData.BBTMaxRound.ToString ();
        coinText.text = GameData.Coin.ToString();
    }

	public void StartGame(){
        ViewTransition.Fade (() => {
            // StartGame and Mode2 both go to the GameView mode; Mode1 goes to GameView2.
            MyCanvas.Main.IntoView (GameView.Info);
        });
	}

    public void Mode1() {
        ViewTransition.Fade(() => {
            MyCanvas.Main.IntoView(GameView2.Info);
        });
    }

    public void Mode2() {
        ViewTransition.Fade(() => {
            MyCanvas.Main.IntoView(GameView.Info);
        });
    }

    public void Ad2Ball(int bt) {
        // Creates the dialog first so that Current points to it; indices 0 to 5 pick a type, and
        // any other index leaves the dialog's type unchanged.
        View<ConfirmAd2BallView>.GetInstance();
        switch (bt) {
            case 0:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.SlowZone;
                break;
            case 1:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.Missile;
                break;
            case 2:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.Power;
                break;
            case 3:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.Enlarge;
                break;
            case 4:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.BottomWall;
                break;
            case 5:
                View<ConfirmAd2BallView>.Current.ballType = Ball.BallType.FloatBoard;
                break;
        }
    }

	public void Shop(){
        ViewTransition.Fade (() => {
			MyCanvas.Main.IntoView (ShopView.Info);
		});
	}

    public void GameCenter() {
        TJSDK.ShowLeaderboard ();
        TJSDK.GAEvent("ZJM_PHB");
    }

    public void Share() {
        string shareContent = "半分钟我就不行了，可是还想玩。。。#我的跳弹#获得了{0}分超过了全国{1}%的人。说我太快？那你敢来试试吗！？";
        // Uses the same percentage bands as the settlement screen, but applied to the stored best
        // round; with a null callback, sharing from here gives no reward.
        if (GameData.BBTMaxRound <= 10)
        {
            shareContent = string.Format(shareContent, GameData.BBTMaxRound, 5);
        }
        else if (GameData.BBTMaxRound <= 15)
        {
            shareContent = string.Format(shareContent, GameData.BBTMaxRound, 10);
        }
        else if (GameData.BBTMaxRound <= 20)
        {
            shareContent = string.Format(shareContent, GameData.BBTMaxRound, 15);
        }
        else if (GameData.BBTMaxRound <= 90)
        {
            shareContent = string.Format(shareContent, GameData.BBTMaxRound, GameData.BBTMaxRound / 10 * 10);
        }
        else
        {
            shareContent = string.Format(shareContent, GameData.BBTMaxRound, Mathf.Min(99f, 90f + (GameData.BBTMaxRound - 90) / 10f).ToString("0.0"));
        }
        TJUMSocial.Share(shareContent, null);
    }

    public void Comment() {
    }

    public void Sound() {
        SoundManager.SoundState = !SoundManager.SoundState;
        Refresh();
    }

    public void HowToPlay()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.IntoView(HowToPlayView.Info);
        });
    }

	public void ADReward(){
	}
}
