/*
 * Passes payment requests to native code. On iOS it calls functions imported from the app binary.
 * On Android it calls a Java plugin object that it looks up by class name. IOSWeChatPay registers
 * the app id once per component before it pays. The two callback methods receive their result as a
 * string.
 */
using KBEngine;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CPay : MonoBehaviour
{
    /// <summary>
    /// Set after the first RegisterApp_iOS call, so later payments on this component skip
    /// registration.
    /// </summary>
    private bool isRegisterToWechat = false;

    #region iOS函数
    [DllImport("__Internal")]
    private static extern bool IsWechatInstalled_iOS();
    [DllImport("__Internal")]
    private static extern void RegisterApp_iOS(string appId);
    [DllImport("__Internal")]
    private static extern void WechatPay_iOS(string appId, string partnerId, string prepayId, string nonceStr, int timeStamp, string packageValue, string sign);
    [DllImport("__Internal")]
    private static extern float AliPay_iOS(string info);
    #endregion

    #region iOS调用
    /// <summary>
    /// timeStamp is parsed with int.Parse before the native call, so a non-numeric or out-of-range
    /// value throws and no payment starts. The package value is always the fixed string passed
    /// here.
    /// </summary>
    public void IOSWeChatPay(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string sign)
    {
        RegisterAppWechat(appId);

        WechatPay_iOS(appId, partnerId, prepayId, nonceStr, int.Parse(timeStamp), "Sign=WXPay", sign);
    }

    public void IOSAlipay(string sOrder)
    {
        AliPay_iOS(sOrder);
    }

    private void RegisterAppWechat(string appId)
    {
        if (!isRegisterToWechat)
        {
            RegisterApp_iOS(appId);
            isRegisterToWechat = true;
        }
    }

    public bool IsWechatInstalled()
    {
        return IsWechatInstalled_iOS();
    }

    /// <summary>
    /// retCode is parsed as an int, so non-numeric text throws. Values other than -2, -1 and 0
    /// match no case.
    /// </summary>
    public void WechatPayCallback(string retCode)
    {
        switch (int.Parse(retCode))
        {
            case -2:    // 用户取消
                { }
                break;
            case -1:    // 签名错误，可能证书出错，服务器端问题
                { }
                break;
            case 0:
                { }
                break;
        };
    }

    public void AliPayCallback(string s)
    {
        if (s == "true")
        {
        }
        else if (s == "flase")
        {
        }
    }
    #endregion

    #region Android 调用

    /// <summary>
    /// Each call builds a new AndroidJavaClass and gets the plugin instance through static
    /// GetInstance, passing this GameObject's name. Unlike the iOS path, timeStamp is passed on as
    /// a string.
    /// </summary>
    public void AndroidWeChatPay(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string sign)
    {
        string classType = "com.OBBERIO.PelveVex.CYLPlugins";
        AndroidJavaObject jo = null;
        jo = new AndroidJavaClass(classType).CallStatic<AndroidJavaObject>(
            "GetInstance", this.gameObject.name);
        jo.Call("WeiChatPayReq", appId, partnerId, prepayId, nonceStr, timeStamp, sign);
    }

    public void AndroidAlipay(string sOrder)
    {
        string classType = "com.OBBERIO.PelveVex.CYLPlugins";
        AndroidJavaObject jo = null;
        jo = new AndroidJavaClass(classType).CallStatic<AndroidJavaObject>(
            "GetInstance", this.gameObject.name);
        jo.Call("PayByAli", sOrder);
    }
    #endregion
}
