/*
 * Shares text, images and a link to social platforms and reports whether the share succeeded.
 * Start configures the Android Java object with app IDs and keys, then writes the Icon and
 * ShareImage textures as PNG files under the persistent data path; the Share methods pass those
 * paths on. On iOS the two-argument Share sets content for each platform through the native
 * SetShareContent and calls Social.OpenShareWithImagePath with a result lambda. On Android every
 * overload sets content on the Java object and passes a CallBackManager key, which comes back
 * through OnShareResult.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using System.IO;
using UnityEngine.SocialPlatforms;

public class TJUMSocial : MonoBehaviour
{
    public Texture2D Icon;//分享的Icon小图标
    public Texture2D ShareImage;//分享图片
    /// <summary>
    /// Created in Start only on Android and null on other platforms, yet every Share call outside
    /// the iOS branch uses it.
    /// </summary>
    static AndroidJavaObject AJO = null;

    public const string WB_url = "http://sns.whalecloud.com/sina2/callback";
    public static string IconPath;
    public static string ImagePath;

    public string WX_appid = "YOUR_WECHAT_APPID";
    public string WX_secret = "YOUR_WECHAT_SECRET";

    public string QQ_appid = "YOUR_QQ_APPID";
    public string QQ_appkey = "YOUR_QQ_APPKEY";

    public string WB_appid = "YOUR_WEIBO_APPID";
    public string WB_appkey = "YOUR_WEIBO_APPKEY";

    void Start()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                AJO = new AndroidJavaObject("com.tj.sdk.TJUMSocial");
                AJO.Call("SetWeixin",WX_appid , WX_secret);            //设置微信Appid关联的secret
                AJO.Call("SetQQZone",QQ_appid , QQ_appkey);        //设置QQ空间的Appid关联的appkey
                AJO.Call("SetSinaWeibo",WB_appid , WB_appkey ,WB_url);        //设置新浪微博关联的appkey和分享的url
                break;
        }
        // The files are written on every platform, so IconPath and ImagePath are valid only after
        // some TJUMSocial has run Start. Icon and ShareImage must be assigned and readable for
        // EncodeToPNG to work.
        IconPath = Application.persistentDataPath + "/Icon.png";
        File.WriteAllBytes(IconPath, Icon.EncodeToPNG());
        ImagePath = Application.persistentDataPath + "/ShareImage.png";
        File.WriteAllBytes(ImagePath, ShareImage.EncodeToPNG());
    }

    public static string ShareUrl = "http://a.4399.cn/game-id-109291.html"; //分享的URL

    public static void Share(string text, CallBackInfo cbi)
    {
        // A null callback is replaced, so the iOS lambda and CallBackManager.Set always have an
        // object to run.
        if (cbi == null)
        {
            cbi = new CallBackInfo();
        }
        Debug.Log("shareText = " + text);
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:

                // The first argument is a platform code. The generic entry gets the URL appended
                // to its text and uses the large share image, while the others use the icon and
                // pass the URL separately. These iOS codes differ from the 1 to 5 used with the
                // same trailing comments in the Android branch.
                SetShareContent(0, title: null, text: text + ShareUrl, image: ImagePath, url: null);   //SHARE_MEDIA.GENERIC 通用
                SetShareContent(2, title: text, text: null, image: IconPath, url: ShareUrl);   //SHARE_MEDIA.WEIXIN  微信
                SetShareContent(1, title: "跳弹", text: text, image: IconPath, url: ShareUrl);   //SHARE_MEDIA.WEIXIN_CIRCLE  微信朋友圈
                SetShareContent(4, title: "跳弹", text: text, image: IconPath, url: ShareUrl);   //SHARE_MEDIA.QQ  QQ
                SetShareContent(3, title: "跳弹", text: text, image: IconPath, url: ShareUrl);   //SHARE_MEDIA.SINA  SINA

                Platform[] platforms = { Platform.SINA, Platform.WEIXIN_CIRCLE, Platform.WEIXIN, Platform.QZONE, Platform.QQ };
                Social.OpenShareWithImagePath(platforms, text, ImagePath, "跳弹", ShareUrl, (platform, stCode, errorMsg) =>
                {
                    Debug.Log("分享结束 =  " + platform + "  " + stCode + "  " + errorMsg);
                    // Status 200 reports success. Every other code, including 2009, which is
                    // logged as a cancel, reports failure.
                    if (stCode == 200)
                    {
                        Debug.Log("分享成功");
                        cbi.Run(CallBackManager.ShareResult.成功.ToString());
                    }
                    else
                    {
                        if (stCode == 2009)
                        {
                            Debug.Log("分享取消");
                        }
                        else
                        {
                            Debug.Log("分享错误");
                        }
                        cbi.Run(CallBackManager.ShareResult.失败.ToString());
                    }
                });
                break;
            case RuntimePlatform.Android:
                //android
                AJO.Call("SetShareContent", 1, null, text + ShareUrl, ImagePath, null);   //"SHARE_MEDIA.GENERIC 通用"
                AJO.Call("SetShareContent", 2, text, null, IconPath, ShareUrl);   //"SHARE_MEDIA.WEIXIN  微信"
                AJO.Call("SetShareContent", 3, "跳弹", text, IconPath, ShareUrl);   //"SHARE_MEDIA.WEIXIN_CIRCLE  微信朋友圈"
                AJO.Call("SetShareContent", 4, "跳弹", text, IconPath, ShareUrl);   //"SHARE_MEDIA.QQ  QQ"
                AJO.Call("SetShareContent", 5, "跳弹", text, IconPath, ShareUrl);   //"SHARE_MEDIA.SINA  新浪"
                // Set stores cbi and returns the key that OnShareResult later receives.
                AJO.Call("Share", CallBackManager.Set(cbi));//打开分享页面
                break;
        }
    }

    //默认图片分享
    public static void Share(string title, string text, string url, CallBackInfo cbi)
    {
        // Uses the saved icon file as the image, so Start must have written IconPath first.
        Share(title, text, IconPath, url, cbi);
    }

    //动图分享
    public static void Share(string title, string text, string image, string url, CallBackInfo cbi)
    {
        //android
        AJO.Call("SetShareContent", 1, title, text, image, url);   //"SHARE_MEDIA.GENERIC 通用"
        // Every platform code gets the same title, text, image and url here, with no platform
        // switch.
        AJO.Call("SetShareContent", 2, title, text, image, url);   //"SHARE_MEDIA.WEIXIN  微信"
        AJO.Call("SetShareContent", 3, title, text, image, url);   //"SHARE_MEDIA.WEIXIN_CIRCLE  微信朋友圈"
        AJO.Call("SetShareContent", 4, title, text, image, url);   //"SHARE_MEDIA.QQ  QQ"
        AJO.Call("SetShareContent", 5, title, text, image, url);   //"SHARE_MEDIA.SINA  新浪"
        AJO.Call("Share",CallBackManager.Set(cbi));//打开分享页面
    }

    /// <summary>
    /// Takes the analytics key and the key and secret for each social platform in a single native
    /// call.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "TJUMSocial_Init")]
    extern static void TJUMSocial_Init(string UM_appkey, string Sina_appkey, string Sina_appSecret, string Wechat_appKey, string Wechat_appSecret, string QQ_appKey, string QQ_appSecret);

    /// <summary>
    /// 设置分享的参数
    /// </summary>
    /// <param name="platform">SHARE_MEDIA.XXX对应的int</param>
    /// <param name="title">标题 默认为游戏名称</param>
    /// <param name="text">分享文本内容</param>
    /// <param name="image">图片分享时的图片地址</param>
    /// <param name="url">分享的URL</param>
    [DllImport("__Internal", EntryPoint = "SetShareContent")]
    extern static void SetShareContent(int platform, string title, string text, string image, string url);


    //分享回调
    public void OnShareResult(string data)
    {
        Debug.Log("OnShareResult = " + data);
        // The callback is looked up by p[1]. Cancel and error report a failure, as on iOS.
        string[] p = data.Split('|');
        // onStart runs nothing; a callback is run only by a later cancel, error or result message.
        switch (p[0])
        {
            case "onCancel":
                //分享取消
            case "onError":
                //分享失败
                CallBackManager.Get(p[1]).Run(CallBackManager.ShareResult.失败.ToString());
                break;
            case "onResult":
                CallBackManager.Get(p[1]).Run(CallBackManager.ShareResult.成功.ToString()); //分享成功
                break;
            case "onStart":
                //分享开始
                break;
        }
    }

}
