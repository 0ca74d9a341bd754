/*
 * Keeps its object alive across scene loads and tells Umeng.Analytics when the app pauses, resumes
 * and quits.
 */
using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    //Pause
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    //Quit
    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }

}
