using UnityEngine;

/// <summary>
/// Game control of the first mode. It holds the ad ball picked on the main menu until the player uses it.
/// </summary>
public class GameControl : MonoBehaviour {

	public static GameControl Instance;

	public static Ball.BallType AdBallType = Ball.BallType.Normal;

	void Awake () {
		Instance = this;
	}

	public void ApplyAdBallEffect () {
		GameView.Instance.AddSkillTag (AdBallType);
		AdBallType = Ball.BallType.Normal;
		GameView.Instance.RefreshUI ();
	}
}
