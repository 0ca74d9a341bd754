/*
 * Keeps at most one hint object, made under GameControl2 on the first Open. The hint hides while a
 * shot runs; after each shot it shows again while passRow is at most 1, and otherwise it is
 * destroyed, so a later Open makes a new one.
 */
using UnityEngine;

/// <summary>
/// The aiming hint of the first rounds of the second mode.
/// </summary>
public class NewPlayControl : MonoBehaviour {

	static NewPlayControl Current;

	public static void Open () {
		if (Current == null) {
			Current = PrefabManager.New ("NewPlayControl").GetComponent<NewPlayControl> ();
			Current.transform.SetParent (GameControl2.Instance.transform, false);
		}
		Current.gameObject.SetActive (true);
	}

	public static void Close () {
		if (Current != null) {
			Destroy (Current.gameObject);
		}
	}

	public static void OnOneShotStart () {
		if (Current != null) {
			Current.gameObject.SetActive (false);
		}
	}

	public static void OnOneShotEnd () {
		if (GameControl2.Instance.passRow <= 1) {
			Open ();
		} else {
			Close ();
		}
	}
}
