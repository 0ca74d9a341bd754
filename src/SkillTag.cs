using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A running skill with its countdown; it goes when the time is up.
/// </summary>
public class SkillTag : MonoBehaviour {

	public static List<SkillTag> SkillTags = new List<SkillTag> ();

	const float Duration = 10;

	public Ball.BallType ballType;
	public Text timeText;

	float timeLeft;

	void Awake () {
		SkillTags.Add (this);
	}

	void OnDestroy () {
		SkillTags.Remove (this);
	}

	public void Reset () {
		timeLeft = Duration;
		ShowTime ();
	}

	void Update () {
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			Destroy (gameObject);
		}
		ShowTime ();
	}

	void ShowTime () {
		timeText.text = ballType + " " + Mathf.CeilToInt (timeLeft) + "s";
	}
}
