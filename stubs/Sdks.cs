// Stand-ins for the analytics and share SDKs: Umeng's Analytics, TalkingDataGA, and the share SDK's Social
// with its Platform list. Each call prints one line; the share panel is iOS only and never opens here.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static void Event (string eventId) { Debug.Log ("Umeng.Event " + eventId); }
		public static void PageBegin (string pageName) { Debug.Log ("Umeng.PageBegin " + pageName); }
		public static void PageEnd (string pageName) { Debug.Log ("Umeng.PageEnd " + pageName); }
		public static void onPause () { Debug.Log ("Umeng.onPause"); }
		public static void onResume () { Debug.Log ("Umeng.onResume"); }
		public static void onKillProcess () { Debug.Log ("Umeng.onKillProcess"); }
	}
}

public static class TalkingDataGA
{
	public static void OnEvent (string actionId, Dictionary<string, object> parameters) { Debug.Log ("TalkingDataGA.OnEvent " + actionId); }
}

public enum Platform { SINA, WEIXIN, WEIXIN_CIRCLE, QQ, QZONE }

public static class Social
{
	public delegate void ShareDelegate (Platform platform, int stCode, string errorMsg);

	public static void OpenShareWithImagePath (Platform[] platforms, string text, string imagePath, string title, string targetUrl, ShareDelegate callback)
	{
		Debug.Log ("Social.OpenShareWithImagePath " + string.Join (",", platforms) + " " + text);
	}
}
