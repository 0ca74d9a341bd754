using UnityEngine;

/// <summary>
/// Bridge to the Java class com.tj.sdk.TJAndroid: toasts, the quit dialog and the app's meta-data.
/// </summary>
public static class TJAndroid {

	static AndroidJavaObject AJO = new AndroidJavaObject ("com.tj.sdk.TJAndroid");

	public static void ShowMessage (string msg) {
		AJO.Call ("ShowMessage", msg);
	}

	public static void QuitDialog () {
		AJO.Call ("QuitDialog");
	}

	public static string GetMetaID (string key) {
		return AJO.Call<string> ("GetMetaID", key);
	}
}
