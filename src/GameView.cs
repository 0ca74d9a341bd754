/*
 * Gameplay HUD for the mode that uses GameControl. It shows the icon of the ad ball type that is
 * currently offered, keeps one reusable skill tag per ability ball type, and forwards pause and
 * ad-ball taps to other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView : View<GameView> {

	/// <summary>
	/// Set in Awake, so other code can reach the live HUD.
	/// </summary>
	public static GameView Instance;

	public Image adBallImage;
	public RectTransform skillTagContent;

	void OnDestroy() {
		base.OnDestroy ();
	}

	void Awake(){
		base.Awake ();
		Instance = this;
	}

	void Start(){
		base.Start ();

		RefreshUI ();
	}

	public void RefreshUI(){
		adBallImage.gameObject.SetActive (true);
		// Each of the six ability types has its own icon; for any other value, including none, the
		// image is hidden.
		switch (GameControl.AdBallType) {
		case Ball.BallType.Missile:
			adBallImage.sprite = SpriteManager.Load ("Ball/0_0001_图层-3");
			break;
		case Ball.BallType.BottomWall:
			adBallImage.sprite = SpriteManager.Load ("Ball/0_0007_图层-9");
			break;
		case Ball.BallType.FloatBoard:
			adBallImage.sprite = SpriteManager.Load ("Ball/0_0003_图层-5");
			break;
		case Ball.BallType.SlowZone:
			adBallImage.sprite = SpriteManager.Load ("Ball/0_0000_图层-2");
			break;
		case Ball.BallType.Enlarge:
			adBallImage.sprite = SpriteManager.Load ("Ball/0_0006_图层-8");
			break;
		case Ball.BallType.Power:
			adBallImage.sprite = SpriteManager.Load ("Ball/0_0004_图层-6");
			break;
		default:		
			adBallImage.gameObject.SetActive (false);
			break;
		}
		Debug.Log ("GameControl.AdBallType = " + GameControl.AdBallType);
	}

	public void Pause(){
		View<GamePauseView2>.GetInstance();
	}

	public void AddSkillTag(Ball.BallType bt){
		// Only the six ability types get a tag; any other type returns without doing anything.
		switch (bt) {
		case Ball.BallType.Missile:
		case Ball.BallType.BottomWall:
		case Ball.BallType.FloatBoard:
		case Ball.BallType.SlowZone:
		case Ball.BallType.Enlarge:
		case Ball.BallType.Power:
			break;
		default:
			return;
		}

		// An existing tag with the same type is reused, so each ability has at most one tag, and
		// adding it again only resets it.
		SkillTag st = SkillTag.SkillTags.Find (item => {
			return item.ballType == bt;
		});

		if (st == null) {
			st = PrefabManager.New ("SkillTag").GetComponent<SkillTag> ();
			// Passing false keeps the prefab's local layout values under the content container.
			st.transform.SetParent (skillTagContent, false);
			st.ballType = bt;
		}

		st.Reset ();
	}

	public void AdBallClick(){
		GameControl.Instance.ApplyAdBallEffect();
	}
}
