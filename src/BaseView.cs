using UnityEngine;

/// <summary>
/// Common base of every screen, so MyCanvas can stack views of any type.
/// </summary>
public class BaseView : MonoBehaviour {

	protected void Awake () {
	}

	public virtual void Refresh () {
	}

	// The back button: fade, then back to the previous view.
	public virtual void ReturnLastView () {
		ViewTransition.Fade (() => {
			MyCanvas.Main.ReturnLastView (1);
		});
	}
}
