/*
 * Edits the announcement text through KBEngine. The operator types the text, can preview it
 * locally, and must confirm in a two-button dialog before it is set or cleared. The two confirm
 * dialogs are told apart by their DlgDef numbers when DlgEvents reports a right-button click. The
 * acknowledgement arrives in OnSetPelveVexNotice. Button listeners, the KBEngine callback and the
 * dialog event subscription are each added in OnEnable and removed in OnDisable.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Newtonsoft.Json.Linq;
using System;
using Event = KBEngine.Event;

public class UIIllegalNotice : MonoBehaviour
{
    public InputField inputFieldNotice;             // 公告输入框
    public Button btnLocalPreview;                  // 本地预览按钮
    public Button btnSetNotice;                     // 设定按钮
    public Button btnClearNotice;                   // 清除按钮
    public Button btnViewNotice;                    // 刷新按钮

    void OnEnable()
    {
        // 给控件添加响应
        btnLocalPreview.onClick.AddListener(OnClickLocalPreviewBtn);
        btnSetNotice.onClick.AddListener(OnClickSetNoticeBtn);
        btnClearNotice.onClick.AddListener(OnClickClearNoticeBtn);
        btnViewNotice.onClick.AddListener(OnClickViewNoticeBtn);

        // 注册回调方法
        Event.registerOut("OnSetPelveVexNotice", this, "OnSetPelveVexNotice");

        // 订阅事件
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
    }

    void OnDisable()
    {
        // 解除绑定
        btnLocalPreview.onClick.RemoveListener(OnClickLocalPreviewBtn);
        btnSetNotice.onClick.RemoveListener(OnClickSetNoticeBtn);
        btnClearNotice.onClick.RemoveListener(OnClickClearNoticeBtn);
        btnViewNotice.onClick.RemoveListener(OnClickViewNoticeBtn);

        // 解除回调方法
        Event.deregisterOut(this);

        // 解除事件订阅
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
    }

    /// <summary>
    /// Preview only shows the text in a one-button dialog tagged DLG0; nothing is sent.
    /// </summary>
    void OnClickLocalPreviewBtn()
    {
        // Trim makes whitespace-only input count as empty, but the untrimmed text is what gets
        // previewed or sent.
        if (inputFieldNotice.text.Trim() == string.Empty)
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show("请输入公告内容", 0.125f, 1.0f, 0.25f);
        }
        else
        {
            GameObject oMdlDlg1 = Resources.Load("Dialogs/Prefab_MdlDlg1") as GameObject;
            GameObject oMdlDlg1Item = Instantiate(oMdlDlg1, transform);
            MdlDlg1Ctl oMdlDlg1Ctl = oMdlDlg1Item.GetComponent<MdlDlg1Ctl>();
            oMdlDlg1Ctl.Show("<color=#ff0027ff>与灵公告</color>", inputFieldNotice.text, 
                "<color=#000000ff>好的</color>", DlgDef.DLG0, true);
        }
    }

    void OnClickSetNoticeBtn()
    {
        if (inputFieldNotice.text.Trim() == string.Empty)
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show("请输入公告内容", 0.125f, 1.0f, 0.25f);
        }
        else
        {
            GameObject oMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2") as GameObject;
            GameObject oMdlDlg2Item = Instantiate(oMdlDlg2, transform);
            MdlDlg2Ctl oMdlDlg2Ctl = oMdlDlg2Item.GetComponent<MdlDlg2Ctl>();
            // DLG49 tags this confirm dialog so OnClickMdlDlg2BtnRight can tell it apart from the
            // clear dialog, which is tagged DLG50.
            oMdlDlg2Ctl.Show("警告", "要发布这条公告吗？", "取消", "<color=#ff0027ff>确定</color>", DlgDef.DLG49, true);
        }
    }

    void OnClickClearNoticeBtn()
    {
        GameObject oMdlDlg2 = Resources.Load("Dialogs/Prefab_MdlDlg2") as GameObject;
        GameObject oMdlDlg2Item = Instantiate(oMdlDlg2, transform);
        MdlDlg2Ctl oMdlDlg2Ctl = oMdlDlg2Item.GetComponent<MdlDlg2Ctl>();
        oMdlDlg2Ctl.Show("警告", "要清除现在的公告吗？", "取消", "<color=#ff0027ff>确定</color>", DlgDef.DLG50, true);
    }

    void OnClickViewNoticeBtn()
    {
        Event.fireIn("GetPelveVexNotice");
    }

    /// <summary>
    /// DlgEvents is a shared static event, so this handler sees right-button clicks from every
    /// two-button dialog and acts only on DLG49 and DLG50. Setting reads the input field at confirm
    /// time, so it sends the text as it is when confirmed. Clearing sends an empty string.
    /// </summary>
    void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG49)
        {
            Event.fireIn("SetPelveVexNotice", inputFieldNotice.text);
        }
        else if (dlgNo == DlgDef.DLG50)
        {
            Event.fireIn("SetPelveVexNotice", string.Empty);
        }
    }

    /// <summary>
    /// Called by KBEngine after SetPelveVexNotice. It takes no result, so it always reports
    /// success.
    /// </summary>
    public void OnSetPelveVexNotice()
    {
        GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
        ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
        oErrorTipsCtl.Show("公告修改成功", 0.125f, 1.0f, 0.25f);
    }
}
