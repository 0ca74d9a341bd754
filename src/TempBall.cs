using UnityEngine;

/// <summary>
/// A ball won from a prop: it pops up, falls through to the bottom and waits there to join the balls.
/// </summary>
public class TempBall : MonoBehaviour {

	public Rigidbody2D rb2D;

	void OnTriggerEnter2D (Collider2D other) {
		if (other.GetComponent<ColliderMessage> () != null) {
			rb2D.gravityScale = 0;
		}
	}
}
