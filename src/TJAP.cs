using UnityEngine;

/// <summary>
/// Banner and interstitial ads, through the ad network of the platform while ads are on.
/// </summary>
public static class TJAP {

	public static void ShowBanner (bool show) {
		if (Application.platform == RuntimePlatform.Android && TJADSystem.ADOpen) {
			TJGDTUnion.ShowBanner (show);
		}
	}

	public static void ShowInsert (CallBackInfo cbi) {
		if (Application.platform == RuntimePlatform.Android && TJADSystem.ADOpen) {
			TJGDTUnion.ShowInterstitial (cbi);
		}
	}
}
