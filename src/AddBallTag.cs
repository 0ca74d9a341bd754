using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// "+n" over the launch point when balls are won; it rises and goes.
/// </summary>
public class AddBallTag : MonoBehaviour {

	public Text text;

	public void Set (Transform parent, Vector3 pos, string content) {
		transform.SetParent (parent, false);
		transform.localPosition = pos;
		text.text = content;
		transform.DOLocalMoveY (pos.y + 60, 0.6f).OnComplete (() => {
			Destroy (gameObject);
		});
	}
}
