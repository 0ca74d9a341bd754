using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BridgeTests : SceneTest {

	/// <summary>
	/// Registers one logging callback per ADResult value, named by its ToString, then sends the
	/// answer with the returned key. C# gives each foreach pass its own result variable, so every
	/// callback logs its own value.
	/// </summary>
	static string Expect (string answer) {
		CallBackInfo cbi = new CallBackInfo ();
		foreach (CallBackManager.ADResult result in Enum.GetValues (typeof (CallBackManager.ADResult))) {
			cbi.Add (result.ToString (), () => Debug.Log ("ran " + result));
		}
		string key = CallBackManager.Set (cbi);
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", answer + "|" + key);
		return key;
	}

	/// <summary>
	/// Counts over the whole Output, so each total includes every earlier run in the same test.
	/// </summary>
	int Count (string text) {
		return Regex.Matches (Output, Regex.Escape (text)).Count;
	}

	[Fact]
	public void AdAnswersRunTheirCallbacks () {
		Start ();
		// Without a key, the third field is a reason, logged as type, result and text.
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", "Banner|RequestFailed|timeout");
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", "Interstitial|RequestFailed|no fill");
		Assert.Contains ("Banner RequestFailed = timeout", Output);
		Assert.Contains ("Interstitial RequestFailed = no fill", Output);
		string key = Expect ("Interstitial|OnClose");
		// Repeating the answer with the same key leaves the close count at 1.
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", "Interstitial|OnClose|" + key);
		Assert.Equal (1, Count ("ran 关闭"));
		key = Expect ("Interstitial|OnExposure");
		Engine.Send ("TJGDTUnion", "TJGDTUnion_OnADCallBack", "Interstitial|OnExposure|" + key);
		// Expect sent OnExposure once and this line sends it again with the same key, giving 2
		// runs.
		Assert.Equal (2, Count ("ran 展示结束"));
		Expect ("Interstitial|NoAD");
		Expect ("Splash|NoAD");
		// NoAD for both the interstitial and the splash runs the same named callback, giving 2.
		Assert.Equal (2, Count ("ran 没有广告"));
		Expect ("Splash|OnDismissed");
		// Splash OnDismissed runs the close callback, adding to the 1 from the interstitial.
		Assert.Equal (2, Count ("ran 关闭"));
		Assert.DoesNotContain ("Error", Output);
	}

	[Fact]
	public void ResumeLongAfterTheHomeKeyShowsAnInterstitial () {
		Start ();
		Engine.Send ("TJHomeWatcherReceiver", "TJHomeWatcherReceiver_OnReceive", "Homekey");
		Engine.Broadcast ("OnApplicationPause", true);
		Engine.Broadcast ("OnApplicationPause", false);
		Assert.Contains ("TJHomeWatcherReceiver.UnregisterHomeKeyReceiver()", Output);
		Assert.Contains ("TJHomeWatcherReceiver.RegisterHomeKeyReceiver()", Output);
		Assert.Contains ("Umeng.onResume", Output);
		// Pausing and resuming right after the home key shows no interstitial; the second pause,
		// with pauseTime 25 s back, shows exactly one.
		Assert.DoesNotContain ("TJGDTUnion.ShowInterstitial(", Output);
		Engine.Send ("TJHomeWatcherReceiver", "TJHomeWatcherReceiver_OnReceive", "ActivitySwitch");
		Engine.Broadcast ("OnApplicationPause", true);
		// The time away is read from the clock, so the home key is put 25 s back.
		TJSDK sdk = GameObject.Find ("TJSDK").GetComponent<TJSDK> ();
		typeof (TJSDK).GetField ("pauseTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (sdk, DateTime.Now.AddSeconds (-25));
		Engine.Broadcast ("OnApplicationPause", false);
		Assert.Equal (1, Count ("TJGDTUnion.ShowInterstitial("));
	}

	[Fact]
	public void SdkCallsReachTheirBridges () {
		Start ();
		TJSDK.Pay (6.99f, "coins", new CallBackInfo ());
		// The 6.99 price reaches TJ4399.Pay as 6, and the number after the product name is a
		// callback key.
		Assert.Matches (@"TJ4399\.Pay\(6, coins, \d+\)", Output);
		TJSDK.ShowIncentivized (new CallBackInfo ());
		Assert.Contains ("TJGDTUnion.ShowInterstitial2(", Output);
		TJGDTUnion.ShowSplash (null);
		Assert.Contains ("TJAndroid.GetMetaID(TJGDTUnion_SplashPosID2)", Output);
		TJSDK.GAEvent ("ZJM_PHB");
		Assert.Contains ("Umeng.Event ZJM_PHB", Output);
		Assert.Contains ("TalkingDataGA.OnEvent ZJM_PHB", Output);
		CallBackInfo share = new CallBackInfo ();
		share.Add (CallBackManager.ShareResult.成功.ToString (), () => Debug.Log ("shared"));
		TJUMSocial.Share ("title", "text", "url", share);
		// One share writes five SetShareContent calls.
		Assert.Equal (5, Count ("TJUMSocial.SetShareContent"));
		// KeyOf takes the key printed with the newest TJUMSocial.Share call. onCancel does not run
		// the success callback, while onResult on the next share does.
		Engine.Send ("TJUMSocial", "OnShareResult", "onCancel|" + KeyOf ("TJUMSocial.Share"));
		Assert.DoesNotContain ("shared", Output);
		TJUMSocial.Share ("title", "text", "url", share);
		Engine.Send ("TJUMSocial", "OnShareResult", "onResult|" + KeyOf ("TJUMSocial.Share"));
		Assert.Contains ("shared", Output);
	}
}
