using UnityEngine;

/// <summary>
/// Rewarded ads. On Android the reward is given once the ad has been shown in full.
/// </summary>
public static class TJAD {

	public static void IncentAD (CallBackInfo cbi) {
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		CallBackInfo callback = new CallBackInfo ();
		callback.Add (CallBackManager.ADResult.展示结束.ToString (), () => {
			cbi.Run (CallBackManager.ADResult.发放奖励.ToString ());
		});
		callback.Add (CallBackManager.ADResult.没有广告.ToString (), () => {
			cbi.Run (CallBackManager.ADResult.没有广告.ToString ());
		});
		TJGDTUnion.ShowInterstitial2 (callback);
	}
}
