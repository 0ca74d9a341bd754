/*
 * Connects a Java ad object on Android to Unity. Start creates the object and calls Init, the
 * static Show methods forward requests to it, and the Java side reports back by calling
 * TJGDTUnion_OnADCallBack. Each show call that takes a CallBackInfo stores it with
 * CallBackManager.Set and passes the returned key to Java. The event handler later reads that key
 * from the message and runs the stored callback with an ADResult name. The static methods all
 * share AJO, so they must not run before Start has set it.
 */
using System;
using UnityEngine;

public class TJGDTUnion : MonoBehaviour
{
    /// <summary>
    /// Set once in Start and read by every static method; it stays null until Start runs.
    /// </summary>
    static AndroidJavaObject AJO = null;

    void Start()
    {
        AJO = new AndroidJavaObject("com.tj.sdk.TJGDTUnion");
        AJO.Call("Init");
    }

    public static void ShowBanner(bool show)
    {
        AJO.Call("ShowBanner", show);
    }

    public static void ShowInterstitial(CallBackInfo cbi)
    {
        Debug.Log("TJGDTUnion ShowInterstitial");
        AJO.Call("ShowInterstitial", CallBackManager.Set(cbi));
    }

    public static void ShowInterstitial2(CallBackInfo cbi)
    {
        Debug.Log("TJGDTUnion ShowInterstitial2");
        AJO.Call("ShowInterstitial2", CallBackManager.Set(cbi));
    }

    public static void ShowSplash(CallBackInfo cbi)
    {
        // The splash call also passes a position ID, which TJAndroid.GetMetaID looks up under the
        // key TJGDTUnion_SplashPosID2.
        AJO.Call("ShowSplash", CallBackManager.Set(cbi), TJAndroid.GetMetaID("TJGDTUnion_SplashPosID2"));
    }

    #region ADCallBack
    /// <summary>
    /// The Java side calls this by name with '|'-separated fields: ad type, event, then the
    /// callback key or an error.
    /// </summary>
    public void TJGDTUnion_OnADCallBack(string param)
    {
        // For example, "Interstitial|OnClose|k" splits into three parts, and p[2] is the key that
        // CallBackManager.Set returned for that show call. The code expects each message to carry
        // as many parts as its case reads.
        string[] p = param.Split('|');
        switch (p[0])
        {
            case "Banner":
                // Banner events are only logged, and no callback is run for them.
                switch (p[1])
                {
                    case "RequestSuccess":
                        Debug.Log("Banner RequestSuccess");
                        break;
                    case "RequestFailed":
                        Debug.Log("Banner RequestFailed = " + p[2]);
                        break;
                    case "NoAD":
                        Debug.Log("Banner NoAD");
                        break;
                }
                break;
            case "Interstitial":
                switch (p[1])
                {
                    case "RequestSuccess":
                        Debug.Log("Interstitial RequestSuccess");
                        break;
                    case "RequestFailed":
                        Debug.Log("TJGDTUnion Interstitial RequestFailed = " + p[2]);
                        break;
                    case "OnClose":
                        Debug.Log("Interstitial OnClose");
                        // Close, no-ad and exposure events pass their ADResult name, as a string,
                        // to the callback stored under p[2].
                        CallBackManager.Get(p[2]).Run(CallBackManager.ADResult.关闭.ToString());
                        break;
                    case "OnExposure":
                        // This lookup passes false as a second argument, while the close and no-ad
                        // lookups use the one-argument form; CallBackManager decides what the flag
                        // does.
                        CallBackManager.Get(p[2], false).Run(CallBackManager.ADResult.展示结束.ToString());
                        break;
                    case "NoAD":
                        Debug.Log("Interstitial NoAD");
                        CallBackManager.Get(p[2]).Run(CallBackManager.ADResult.没有广告.ToString());
                        break;
                }
                break;
            case "Splash":
                switch (p[1])
                {
                    case "OnDismissed":
                        Debug.Log("Splash OnDismissed");
                        CallBackManager.Get(p[2]).Run(CallBackManager.ADResult.关闭.ToString());
                        break;
                    case "NoAD":
                        Debug.Log("Splash NoAD");
                        CallBackManager.Get(p[2]).Run(CallBackManager.ADResult.没有广告.ToString());
                        break;
                }
                break;
        }
    }
    #endregion
}
