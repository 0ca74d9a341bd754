using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action after a delay in game time, on a lasting Timer object or as a coroutine of its owner.
/// </summary>
public class Timer : MonoBehaviour {

	static Timer instance;

	public static void DelayToDo (Action action, float t) {
		if (instance == null) {
			instance = new GameObject ("Timer").AddComponent<Timer> ();
			DontDestroyOnLoad (instance.gameObject);
		}
		DelayToDo (instance, action, t);
	}

	public static void DelayToDo (MonoBehaviour owner, Action action, float t) {
		owner.StartCoroutine (Delay (action, t));
	}

	static IEnumerator Delay (Action action, float t) {
		yield return new WaitForSeconds (t);
		action ();
	}
}
