using System.Collections;
using System.Collections.Generic;

using System;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewTransition : MonoBehaviour
{

	public CanvasGroup canvasGroup;

	/// <summary>
	/// Seconds for one full fade in or out.
	/// </summary>
	const float FadeTime = 0.25f;

	/// <summary>
	/// The single overlay that is live; it is cleared on destroy, so the next Fade builds a new
	/// one.
	/// </summary>
	public static ViewTransition Instance = null;

	public Action toDo;
	public Action endToDo;

	/// <summary>
	/// Seconds Start waits before a newly created overlay begins fading in.
	/// </summary>
	private float delay;

	void Awake ()
	{
		Instance = this;
	}

	IEnumerator Start ()
	{
		canvasGroup.alpha = 0;

		if (delay > 0) {
			yield return new WaitForSeconds (delay);
		}

		fadeTween = canvasGroup.DOFade (1, FadeTime).SetUpdate (true).OnComplete (() => {
			CompleteToDo ();
		});
	}

	void Update(){
		// Kept last on every frame so the overlay draws above views that open during the fade.
		transform.SetAsLastSibling ();
	}

	void CompleteToDo(){
		if (toDo != null) {
			toDo.Invoke ();
		}
		transform.SetAsLastSibling ();

		fadeTween = canvasGroup.DOFade (0, FadeTime).SetUpdate (true).OnComplete (() => {
			// The overlay is destroyed before endToDo runs, so a Fade called from endToDo creates
			// a fresh overlay.
			DestroyImmediate (gameObject);

			if (endToDo != null) {
				endToDo.Invoke ();
			}
		});
	}

	Tween fadeTween;

	void OnDestroy ()
	{
		Instance = null;
	}

	public static ViewTransition Fade (Action todo)
	{
		return Fade (todo, 0);
	}

	public static ViewTransition Fade (Action todo, float t)
	{
		if (Instance != null) {
			if (Instance.fadeTween != null) {
				Instance.fadeTween.Kill ();
			}
			Instance.toDo = todo;
			// The duration scales with the remaining opacity; for example, alpha 0.4 gives 0.6 ×
			// 0.25 = 0.15 s.
			Instance.fadeTween = Instance.canvasGroup.DOFade (1, (1 - Instance.canvasGroup.alpha) * FadeTime).SetUpdate (true).OnComplete (() => {
				Instance.CompleteToDo ();
			});
		} else {
			// A new overlay only stores the action and the delay here; its Start then sets alpha
			// to 0 and begins the fade in.
			Instance = PrefabManager.New ("ViewTransition").GetComponent<ViewTransition> ();
			Instance.transform.SetParent (MyCanvas.Main.transform, false);
			Instance.toDo = todo;
			Instance.delay = t;
		}

		return Instance;
	}

	public void OnEnd (Action todo)
	{
		// Call this after Fade to run an action once the fade out has finished.
		endToDo = todo;
	}
}
