using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A numbered box. Each hit by a ball takes 1 HP and scores; at 0 HP it is bombed.
/// </summary>
public class Box2 : RowItem {

	public Image image;
	public Text hpText;
	public BoxCollider2D boxCollider;

	public int hp;

	static Color[] GradeColors;

	// From cool to hot: the more HP a box has for the current round, the hotter its colour.
	public static void GetDefaultGradeColor () {
		GradeColors = new Color[] {
			new Color (0.3f, 0.8f, 0.4f),
			new Color (0.3f, 0.7f, 0.9f),
			new Color (0.5f, 0.4f, 0.9f),
			new Color (0.9f, 0.7f, 0.2f),
			new Color (0.9f, 0.3f, 0.3f),
		};
	}

	void Awake () {
		GameControl2.Instance.boxes.Add (this);
	}

	void OnDestroy () {
		GameControl2.Instance.boxes.Remove (this);
	}

	public bool Enable {
		set { boxCollider.enabled = value; }
	}

	public void SetHP (int value) {
		hp = value;
		hpText.text = hp.ToString ();
		ColorDown ();
	}

	// The top of the scale is the most HP a new row can bring (passRow * 2), so colours cool as rows go by.
	public void ColorDown () {
		int grade = hp * (GradeColors.Length - 1) / (GameControl2.Instance.passRow * 2);
		image.color = GradeColors[Mathf.Clamp (grade, 0, GradeColors.Length - 1)];
	}

	void OnCollisionEnter2D (Collision2D collision) {
		if (hp <= 0 || collision.gameObject.GetComponent<Ball2> () == null) {
			return;
		}
		SetHP (hp - 1);
		GameControl2.Instance.score++;
		GameControl2.Instance.AddCombo ();
		if (hp <= 0) {
			Bomb ();
		}
	}

	// The box goes at the end of the frame, so it stays in boxes while a loop over them runs.
	public void Bomb () {
		Enable = false;
		Destroy (gameObject);
	}

	public void Remove () {
		Destroy (gameObject);
	}
}
