using UnityEngine;

/// <summary>
/// Passes a trigger on to target as a message, keeping the collider that entered for the receiver.
/// </summary>
public class ColliderMessage : MonoBehaviour {

	public static Collider2D TriggerCollision2D;

	public GameObject target;
	public string message;

	void OnTriggerEnter2D (Collider2D other) {
		TriggerCollision2D = other;
		target.SendMessage (message);
	}
}
