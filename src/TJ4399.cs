using UnityEngine;

/// <summary>
/// Bridge to the Java payment class com.tj.sdk.TJ4399. The result is to come back under the callback key.
/// </summary>
public static class TJ4399 {

	static AndroidJavaObject AJO = new AndroidJavaObject ("com.tj.sdk.TJ4399");

	public static void Pay (int price, string productName, CallBackInfo cbi) {
		AJO.Call ("Pay", price, productName, CallBackManager.Set (cbi));
	}
}
