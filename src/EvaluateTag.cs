using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A word of praise (GOOD!, GREAT!...) in the middle of the game; it grows and goes.
/// </summary>
public class EvaluateTag : MonoBehaviour {

	public Text text;

	public static void Create (string content) {
		EvaluateTag tag = PrefabManager.New ("EvaluateTag").GetComponent<EvaluateTag> ();
		tag.transform.SetParent (GameControl2.Instance.transform, false);
		tag.text.text = content;
		tag.transform.localScale = Vector3.one * 0.5f;
		tag.transform.DOScale (Vector3.one * 1.2f, 0.8f).OnComplete (() => {
			Destroy (tag.gameObject);
		});
	}
}
