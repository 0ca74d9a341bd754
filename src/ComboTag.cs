using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The combo count. There is one at a time: a new combo updates it and starts its growth again.
/// </summary>
public class ComboTag : MonoBehaviour {

	static ComboTag Current;

	public Text text;

	Tween tween;

	public static void Create (int combo, float size) {
		if (Current == null) {
			Current = PrefabManager.New ("ComboTag").GetComponent<ComboTag> ();
			Current.transform.SetParent (GameControl2.Instance.transform, false);
		}
		Current.Show (combo, size);
	}

	void Show (int combo, float size) {
		text.text = "Combo x" + combo;
		if (tween != null) {
			tween.Kill ();
		}
		transform.localScale = Vector3.one;
		tween = transform.DOScale (Vector3.one * (1 + size), 0.5f).OnComplete (() => {
			Destroy (gameObject);
		});
	}
}
