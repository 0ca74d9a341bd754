using System;
using System.Collections.Generic;

/// <summary>
/// The actions to run for each result of an ad, a share or a payment.
/// </summary>
public class CallBackInfo {

	Dictionary<string, Action> actions = new Dictionary<string, Action> ();

	public void Add (string result, Action action) {
		actions[result] = action;
	}

	public void Run (string result) {
		Action action;
		if (actions.TryGetValue (result, out action) && action != null) {
			action ();
		}
	}
}
