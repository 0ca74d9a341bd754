using System.Collections.Generic;

/// <summary>
/// Keeps callbacks under keys that travel to the Java side and come back with its answer.
/// </summary>
public static class CallBackManager {

	public enum ADResult {
		发放奖励,
		没有广告,
		关闭,
		展示结束,
	}

	public enum ShareResult {
		成功,
		失败,
	}

	static Dictionary<string, CallBackInfo> callbacks = new Dictionary<string, CallBackInfo> ();
	static int lastKey = 0;

	public static string Set (CallBackInfo cbi) {
		string key = (++lastKey).ToString ();
		callbacks[key] = cbi ?? new CallBackInfo ();
		return key;
	}

	// An unknown key gives an empty callback, so an answer without one runs nothing.
	public static CallBackInfo Get (string key, bool remove = true) {
		CallBackInfo cbi;
		if (!callbacks.TryGetValue (key, out cbi)) {
			return new CallBackInfo ();
		}
		if (remove) {
			callbacks.Remove (key);
		}
		return cbi;
	}
}
