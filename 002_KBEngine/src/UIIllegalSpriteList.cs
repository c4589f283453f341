/*
 * Toggles one account, given by user ID, in or out of a list through a KBEngine event. The same
 * button and event work both ways, and the reply code says which one happened. The listener and
 * callback are attached on enable and removed on disable.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Newtonsoft.Json.Linq;
using Event = KBEngine.Event;

public class UIIllegalSpriteList : MonoBehaviour
{
    public InputField inputFieldUserID;         // 与灵ID输入框
    public Button btnShowOrHide;                // 加入或删除按钮

    void OnEnable()
    {
        // 给控件添加响应
        btnShowOrHide.onClick.AddListener(OnClickShowOrHideBtn);

        // 注册回调方法
        Event.registerOut("OnShowOrHideSprite", this, "OnShowOrHideSprite");
    }

    void OnDisable()
    {
        // 解除绑定
        btnShowOrHide.onClick.RemoveListener(OnClickShowOrHideBtn);

        // 解除回调方法
        Event.deregisterOut(this);
    }

    void OnClickShowOrHideBtn()
    {
        int iUserID;
        // Same user-ID check as the monitor panel: at least seven characters, an int, and
        // GlobalTools.IsLegalID. Input that fails shows a tip and sends nothing.
        if (inputFieldUserID.text.Length < 7 || !int.TryParse(inputFieldUserID.text, out iUserID) || !GlobalTools.IsLegalID(iUserID))
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show("与灵ID不合法", 0.125f, 1.0f, 0.25f);
        }
        else
        {
            Event.fireIn("ShowOrHideSprite", inputFieldUserID.text);
        }
    }

    /// <summary>
    /// Result code 0 means the account was removed; any other value means it was added.
    /// </summary>
    public void OnShowOrHideSprite(byte iResCode)
    {
        string sTips = string.Empty;
        if (iResCode == 0)
        {
            sTips = "已删除";
        }
        else
        {
            sTips = "已加入";
        }

        GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
        ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
        oErrorTipsCtl.Show(sTips, 0.125f, 1.0f, 0.25f);
    }
}
