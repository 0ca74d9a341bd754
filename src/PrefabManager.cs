/*
 * Instantiates a new copy of the GameObject loaded from Resources at path.
 */
using UnityEngine;

public static class PrefabManager {

	public static GameObject New (string path) {
		return Object.Instantiate (Resources.Load<GameObject> (path));
	}
}
