/*
 * Listens on Android for the home key and related system events. Start creates a Java receiver
 * object and calls Init. The receiver is unregistered when the app pauses and registered again
 * when it resumes. The Java side delivers each event by name to TJHomeWatcherReceiver_OnReceive,
 * and home key and activity switch events fire the static OnHomekey action, which TJSDK subscribes
 * to.
 */
using System;
using UnityEngine;

public class TJHomeWatcherReceiver : MonoBehaviour
{

    static AndroidJavaObject _TJHomeWatcherReceiver;

    public static Action OnHomekey = null;

    void Start()
    {
        _TJHomeWatcherReceiver = new AndroidJavaObject("com.tj.sdk.TJHomeWatcherReceiver");
        _TJHomeWatcherReceiver.Call("Init");
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // The null check covers pause events that arrive before Start has created the object.
            if (_TJHomeWatcherReceiver != null)
            {
                _TJHomeWatcherReceiver.Call("UnregisterHomeKeyReceiver");
            }
        }
        else
        {
            if (_TJHomeWatcherReceiver != null)
            {
                _TJHomeWatcherReceiver.Call("RegisterHomeKeyReceiver");
            }
        }
    }

    public void TJHomeWatcherReceiver_OnReceive(string param)
    {
        switch (param)
        {
            case "Homekey":
                Debug.Log("Homekey");
                if (OnHomekey != null)
                {
                    OnHomekey();
                }
                break;
            case "ActivitySwitch":
                Debug.Log("ActivitySwitch");
                if (OnHomekey != null)
                {
                    OnHomekey();
                }
                break;
            case "Lock":
                Debug.Log("Lock");
                break;
            case "Assist":
                Debug.Log("Assist");
                break;
        }
    }
}
