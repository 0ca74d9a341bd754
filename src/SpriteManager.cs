/*
 * Loads the sprite at a Resources path; ball themes and props use it.
 */
using UnityEngine;

public static class SpriteManager {

	public static Sprite Load (string path) {
		return Resources.Load<Sprite> (path);
	}
}
