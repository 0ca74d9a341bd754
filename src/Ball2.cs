using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ball of the second mode, drawn in the selected theme.
/// </summary>
public class Ball2 : MonoBehaviour {

	public Rigidbody2D rb2D;
	public Image image;

	public static Ball2 Create () {
		Ball2 ball = PrefabManager.New ("Ball2").GetComponent<Ball2> ();
		ball.image.sprite = SpriteManager.Load ("Ball/Theme" + GameControl2.Instance.ballThemeIndex);
		return ball;
	}
}
