using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pick-up on the wall: an extra ball or a coin, taken when a ball touches it.
/// </summary>
public class Prop : RowItem {

	public enum PropType {
		Ball,
		Coin,
	}

	public PropType type;
	public Image image;

	public static Prop Create (PropType pt) {
		Prop prop = PrefabManager.New ("Prop").GetComponent<Prop> ();
		prop.type = pt;
		prop.image.sprite = SpriteManager.Load ("Prop/" + pt);
		return prop;
	}

	void Awake () {
		GameControl2.Instance.props.Add (this);
	}

	void OnDestroy () {
		GameControl2.Instance.props.Remove (this);
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.GetComponent<Ball2> () == null) {
			return;
		}
		GetComponent<Collider2D> ().enabled = false;
		GameControl2.Instance.OnPropTrigger (type, transform.localPosition);
		Destroy (gameObject);
	}
}
