/*
 * Gives the game one set of static entry points for ads, payment, analytics, leaderboards and
 * messages. Each one forwards to a platform-specific or ad class and does nothing on a platform
 * that has no case. On Android, Start subscribes to the home key event to record when the user
 * left. When the app resumes at least 20 seconds after such an exit and TJADSystem.ADOpen is true,
 * an interstitial is shown. Start also requests the banner through Timer.DelayToDo, passing a
 * delay of 1.
 */
using System;
using UnityEngine;

public class TJSDK : MonoBehaviour
{

    void Start()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                // The handler is added with += to a static action, so each TJSDK Start adds
                // another subscriber.
                TJHomeWatcherReceiver.OnHomekey += () =>
                {
                    onHome = true;
                    pauseTime = DateTime.Now;
                };
                break;
        }
        Timer.DelayToDo(() =>
        {
            TJAP.ShowBanner(true);
        }, 1);

    }

    DateTime pauseTime;
    bool onHome;
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {

        }
        else
        {
            if (onHome)
            {
                // onHome is cleared first, so a resume after a plain pause without the home key
                // shows nothing. For example, a return after 25 seconds shows the interstitial,
                // and a return after 10 seconds does not.
                onHome = false;
                if (TJADSystem.ADOpen)
                {
                    if ((DateTime.Now - pauseTime).TotalSeconds >= 20)
                    {
                        TJAP.ShowInsert(null);
                    }
                }
            }
        }
    }

    public static void ShowBanner(bool show)
    {
        TJAP.ShowBanner(show);
    }

    public static void ShowInterstitial(CallBackInfo cbi)
    {
        TJAP.ShowInsert(cbi);
    }

    public static void ShowIncentivized(CallBackInfo cbi)
    {
        TJAD.IncentAD(cbi);
    }


    public static void Pay(float price, string productName, CallBackInfo cbi)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                // The price is cast to int, which drops any fraction: 6.99 becomes 6.
                TJ4399.Pay((int)price, productName, cbi);
                break;
        }
    }

    public static void GAEvent(string id)
    {
        Debug.Log("GAEvent = " + id);
        Umeng.Analytics.Event(id);
        //Talking
        TalkingDataGA.OnEvent(id, null);
    }

    public static void GAPageBegin(string id)
    {
        Umeng.Analytics.PageBegin(id);
    }
    public static void GAPageEnd(string id)
    {
        Umeng.Analytics.PageEnd(id);
    }

    public static void ReportScore(string leaderboardId, long score)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                TJGameCenter.ReportScore(leaderboardId, score);
                break;
            case RuntimePlatform.Android:
                break;
        }
    }

    public static void ShowLeaderboard()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                TJGameCenter.ShowLeaderboard();
                break;
            case RuntimePlatform.Android:
                break;
        }

    }

    public static void ShowMessage(string msg)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                TJiOS.ShowMessage(msg);
                break;
            case RuntimePlatform.Android:
                TJAndroid.ShowMessage(msg);
                break;
        }
    }
}
