using UnityEngine;

/// <summary>
/// Pause screen. The game is frozen while it is open and goes on at its old speed when it closes.
/// </summary>
public class GamePauseView2 : View<GamePauseView2> {

	float oldTimeScale;

	void Awake () {
		base.Awake ();
		oldTimeScale = Time.timeScale;
		Time.timeScale = 0;
	}

	void OnDestroy () {
		base.OnDestroy ();
		Time.timeScale = oldTimeScale;
	}

	public void Continue () {
		MyCanvas.Main.RemoveCurrentView ();
	}

	public void MainMenu () {
		ViewTransition.Fade (() => {
			MyCanvas.Main.ReturnRoot ();
		});
	}
}
