/*
 * Wraps native iOS functions reached through P/Invoke: reading the screen size, showing a message
 * and a native share whose result comes back through a static callback.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using AOT;

public static class TJiOS
{

    public static Vector2 ScreenSize
    {
        get
        {
            // The native string is split on 'x', so "640x1136" gives a Vector2 of (640, 1136).
            string[] p = GetScreenSize().Split('x');
            return new Vector2(float.Parse(p[0]), float.Parse(p[1]));
        }
    }

    [DllImport("__Internal", EntryPoint = "GetScreenSize")]
    extern static string GetScreenSize();

    #region ShowMessage
    [DllImport("__Internal", EntryPoint = "ShowMessage")]
    public extern static void ShowMessage(string msg);
    #endregion


    #region 分享
    static Action<bool> ShareCB = null;
    delegate void ShareResult(bool success);
    [DllImport("__Internal", EntryPoint = "NativeShare")]
    extern static void NativeShare(string title, string image, string url, ShareResult cb);

    [MonoPInvokeCallback(typeof(ShareResult))]
    static void ShareCallback(bool success)
    {
        if (ShareCB != null)
        {
            ShareCB(success);
        }
    }

    public static void iOSNativeShare(string title, string image, string url, Action<bool> cb)
    {
        // Only one callback is kept, so a second share started before the first finishes replaces
        // it. ShareCallback is static and marked MonoPInvokeCallback so that native code can call
        // it under AOT.
        ShareCB = cb;
        NativeShare(title, image, url, ShareCallback);
    }
    #endregion
}
