/*
 * Shows the end-of-run results screen. Start first raises the stored best round, score and combo,
 * then counts the current values up from zero and plays a looping pulse on the share button.
 * Refresh picks between two states using GameControl2.Instance.revived: the revive offer with its
 * countdown, or the normal buttons. FixedUpdate runs the five-second countdown, and when it runs
 * out it sets revived and calls Refresh to switch states. Revive hides the offer while a rewarded
 * ad plays, and puts the countdown back if no ad is available.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameSettlementView2 : View<GameSettlementView2> {
	public Text coinText;

	public Text scoreText;
	public Text bestText;

	public Text currentRound;
	public Text currentScore;
	public Text currentCombo;

	public Text bestRound;
	public Text bestScore;
	public Text bestCombo;

	public Text reviveTimeText;

	public GameObject reviveGO;
	public GameObject buttonsGO;
	public GameObject shareGO;

	/// <summary>
	/// Kept so OnDestroy can kill them; otherwise their OnUpdate callbacks would keep writing to
	/// Text components that have been destroyed.
	/// </summary>
	Tweener scoreTween, roundTween, comboTween;

	/// <summary>
	/// Seconds left on the revive offer; FixedUpdate divides it by the same 5 to get the fill of
	/// timeImage.
	/// </summary>
	float waitReviveTime = 5;

	/// <summary>
	/// Created in Start before Refresh is first called, because Refresh plays it whenever the
	/// revive offer is shown.
	/// </summary>
	AudioSource timerAS;

	/// <summary>
	/// Pulse on the share button that loops forever; it is killed after a successful share or when
	/// the view is destroyed.
	/// </summary>
	Sequence shareSequence;

	public CanvasGroup tapInfo;
	public Image timeImage;

	public Image soundImage;

	void OnDestroy() {
		if (scoreTween != null)
			scoreTween.Kill ();
		if (roundTween != null)
			roundTween.Kill ();
		if (comboTween != null)
			comboTween.Kill ();
		if (shareSequence != null)
			shareSequence.Kill ();
	}

	void Start(){
		base.Start ();

		// The best records are raised before Refresh runs, so the best texts already include this
		// run.
		if (GameData.BBTMaxRound < GameControl2.Round) {
			GameData.BBTMaxRound = GameControl2.Round;
		}
		if (GameData.BBTMaxScore < GameControl2.Score) {
			GameData.BBTMaxScore = GameControl2.Score;
		}
		if (GameData.BBTMaxCombo < GameControl2.Combo) {
			GameData.BBTMaxCombo = GameControl2.Combo;
		}

		int shownScore = 0;
		// Counts the shown value from 0 up to the final value over 1.2 s and rewrites the text on
		// each tween update; round and combo below work the same way.
		scoreTween = DOTween.To (() => shownScore, x => shownScore = x, GameControl2.Score, 1.2f).OnUpdate(()=>{currentScore.text = "" + shownScore;});

		int shownRound = 0;
		roundTween = DOTween.To (() => shownRound , x => shownRound = x, GameControl2.Round, 1.2f).OnUpdate(()=>{currentRound.text = "" + shownRound;});

		int shownCombo = 0;
		comboTween = DOTween.To (() => shownCombo , x => shownCombo = x, GameControl2.Combo, 1.2f).OnUpdate(()=>{currentCombo.text = "" + shownCombo;});

		// Loads the clip from "AudioClip/timer", because the enum name becomes the path, and
		// stores it in the shared SoundManager table before the AudioSource uses it.
		SoundManager.Sounds[SoundManager.SoundType.timer] = Resources.Load<AudioClip> ("AudioClip/" + SoundManager.SoundType.timer);

		timerAS = gameObject.AddComponent<AudioSource> ();
		timerAS.clip = SoundManager.Sounds [SoundManager.SoundType.timer];
		timerAS.volume = 1;

		Refresh ();

		// Scales the share button up to 1.2 over 0.6 s and back over 0.6 s; SetLoops(-1) repeats
		// this without end.
		shareSequence = DOTween.Sequence ();
		shareSequence.Append (shareGO.transform.DOScale (Vector3.one * 1.2f, 0.6f));
		shareSequence.Append (shareGO.transform.DOScale (Vector3.one, 0.6f));
		shareSequence.SetLoops (-1);

		// Reports the round reached, not the score, to the "ScoreRanking" leaderboard.
		TJSDK.ReportScore ("ScoreRanking", GameControl2.Round);
	}

	void FixedUpdate(){

		// Counts down only while this is the current view and the revive panel is visible, so
		// opening another view on top pauses the timer.
		if (MyCanvas.Main.CurrentView is GameSettlementView2 && reviveGO.activeSelf) {
			waitReviveTime -= Time.fixedDeltaTime;

			if (waitReviveTime > 0) {
				// The fill shows the share of time left; for example, after 2 s, 3 / 5 = 0.6.
				timeImage.fillAmount = waitReviveTime / 5f;
			} else {
				timeImage.fillAmount = 0;
				// Disabling the component stops FixedUpdate. Setting revived makes the following
				// Refresh hide the offer and show the buttons.
				enabled = false;
				GameControl2.Instance.revived = true;
				Refresh ();
			}
		}
	}

	public override void Refresh() {
		base.Refresh ();

		bestRound.text = GameData.BBTMaxRound.ToString ();
		bestScore.text = GameData.BBTMaxScore.ToString ();
		bestCombo.text = GameData.BBTMaxCombo.ToString ();

		// The coin text is a fixed prefix followed by the coin count.
		coinText.text = "现有" + GameData.Coin;
		if (GameControl2.Instance.revived) {
			reviveGO.SetActive (false);
			buttonsGO.SetActive (true);

			if (TJADSystem.ADOpen && !GameData.NoAds) {
				// When ads are on, the shared counter is incremented on each revived refresh and
				// goes back to 0 on every third one.
				if (++SettlementCount % 3 == 0) {
					SettlementCount = 0;
				}
			}
		} else {
			reviveGO.SetActive (true);
			buttonsGO.SetActive (false);

			// The timer sound plays each time Refresh shows the offer, so calling Refresh again
			// while the offer is up replays it.
			timerAS.Play ();
		}
	}

	public void MainMenu(){
		ViewTransition.Fade (() => {
			MyCanvas.Main.ReturnRoot ();
		});
		// The difficulty is set at once, while the screen change waits for the fade. For example,
		// passRow 35 gives 25, passRow 70 is capped at 50, and passRow 5 gives -5.
		GameData.Difficulty = Mathf.Min (50, GameControl2.Instance.passRow - 10);
	}

	public void Replay(){
		ViewTransition.Fade (() => {
			// Removes this screen and refreshes whichever view then becomes current.
			MyCanvas.Main.RemoveCurrentView ();
			MyCanvas.Main.RefreshCurrentView();
		});

		GameData.Difficulty = Mathf.Min (50, GameControl2.Instance.passRow - 10);
		GameData.ClearGameProgress ();
		TJSDK.GAEvent ("PTMS_JSJM_CXKS");
	}

	public void Shop(){
		ViewTransition.Fade (() => {
			ShopView.Create();
		});
	}

	public void Share(){
		// Template for the share text: {0} takes the round and {1} takes a percentage chosen by
		// bands below.
		string shareContent = "半分钟我就不行了，可是还想玩。。。#我的跳弹#获得了{0}分超过了全国{1}%的人。说我太快？那你敢来试试吗！？";
		if (GameControl2.Round <= 10) {
			shareContent = string.Format (shareContent, GameControl2.Round, 5);
		} else if (GameControl2.Round <= 15) {
			shareContent = string.Format (shareContent, GameControl2.Round, 10);
		} else if (GameControl2.Round <= 20) {
			shareContent = string.Format (shareContent, GameControl2.Round, 15);
		} else if (GameControl2.Round <= 90) {
			// Integer division rounds down to a multiple of ten; for example, round 37 gives 30.
			shareContent = string.Format (shareContent, GameControl2.Round, GameControl2.Round / 10 * 10);
		} else {
			// Above 90, each 10 rounds adds one point, and the result is capped at 99 and
			// formatted with one decimal; for example, 95 gives "90.5" and 200 gives "99.0".
			shareContent = string.Format (shareContent, GameControl2.Round, Mathf.Min (99f, 90f + (GameControl2.Round - 90) / 10f).ToString ("0.0"));
		}
		CallBackInfo callback = new CallBackInfo ();
		callback.Add (CallBackManager.ShareResult.成功.ToString (), () => {
			// Coins are added only when CheakShareRewardState returns true; otherwise only the
			// message is shown.
			if (GameData.CheakShareRewardState ()) {
				GameData.Coin += 5;
				TJSDK.ShowMessage ("分享成功，金币+5");
			} else {
				TJSDK.ShowMessage ("分享成功");
			}
			if(shareSequence != null)
				shareSequence.Kill();
			// Resets the scale because killing the pulse can leave the button at a scale partway
			// through the tween.
			shareGO.transform.localScale = Vector3.one;
		});
		TJUMSocial.Share (shareContent, callback);
	}

	public void AdReward(){
	}

	public void GameCenter(){
		TJSDK.ShowLeaderboard ();
		TJSDK.GAEvent ("JSJM_PHB");
	}

	public void Sound(){
		SoundManager.SoundState = !SoundManager.SoundState;
		Refresh ();
	}

	public void Revive(){
		// Stops the countdown and hides the offer while the ad plays, so the timer cannot run out
		// in the background.
		enabled = false;
		reviveGO.SetActive (false);
		CallBackInfo callback = new CallBackInfo ();
		callback.Add (CallBackManager.ADResult.发放奖励.ToString (), () => {
			// When the reward is granted, this screen is removed and GameControl2 resumes the run.
			MyCanvas.Main.RemoveCurrentView ();
			GameControl2.Instance.DoRevive ();
			TJSDK.GAEvent ("PTMS_FHCG");
		});
		callback.Add (CallBackManager.ADResult.没有广告.ToString (), () => {
			TJSDK.ShowMessage ("暂无广告观看，请稍后再试");
			// When no ad is available, the countdown and the offer come back with the time that
			// was left.
			enabled = true;
			reviveGO.SetActive (true);
		});
		TJAD.IncentAD (callback);

		TJSDK.GAEvent ("PTMS_FHDJ");
	}

	/// <summary>
	/// Static, so the count carries over between settlement screens within one session.
	/// </summary>
	static int SettlementCount = 0;
}
