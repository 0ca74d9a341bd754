using UnityEngine;

/// <summary>
/// The aim line from the launch point; Set gives its length from 0 to 1.
/// </summary>
public class ShotPointer : MonoBehaviour {

	public RectTransform line;

	public void Set (float power) {
		line.sizeDelta = new Vector2 (8, 600 * power);
	}
}
