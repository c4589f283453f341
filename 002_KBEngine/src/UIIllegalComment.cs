/*
 * Adds a comment to a sprite's page: the button checks the entered ID and either shows an error
 * tip or fires the in event BrushCommentForSprite with the four raw field texts. The reply arrives
 * through the out event OnBrushCommentForSprite, which shows a success or failure tip. OnEnable
 * subscribes the button and the out event, and OnDisable removes both, so only an enabled panel
 * reacts to replies.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Event = KBEngine.Event;

public class UIIllegalComment : MonoBehaviour
{
    public InputField inputFieldUserID;         // 与灵ID输入框
    public InputField inputFieldNickname;       // 留言者昵称输入框
    public InputField inputFieldTime;           // 留言时间输入框
    public InputField inputFieldContent;        // 留言内容输入框
    public Button btnBrushComment;              // 添加留言按钮

    void OnEnable()
    {
        // 给控件添加响应
        btnBrushComment.onClick.AddListener(OnClickBrushCommentBtn);

        // 注册回调方法
        Event.registerOut("OnBrushCommentForSprite", this, "OnBrushCommentForSprite");
    }

    /// <summary>
    /// Must undo everything OnEnable did, or a disabled panel would still receive replies and could
    /// show tips on a hidden object.
    /// </summary>
    void OnDisable()
    {
        // 解除绑定
        btnBrushComment.onClick.RemoveListener(OnClickBrushCommentBtn);

        // 解除回调方法
        Event.deregisterOut(this);
    }

    void OnClickBrushCommentBtn()
    {
        // The length test comes first, so text shorter than 7 characters, such as "123456", gets
        // the error tip and is never parsed. Only longer input goes to int.Parse and then
        // GlobalTools.IsLegalID.
        if (inputFieldUserID.text.Length < 7 || !GlobalTools.IsLegalID(int.Parse(inputFieldUserID.text)))
        {
            GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
            ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
            oErrorTipsCtl.Show("与灵ID不合法", 0.125f, 1.0f, 0.25f);
        }
        else
        {
            // Sends the nickname, time and content texts as typed, with no checks on them.
            Event.fireIn("BrushCommentForSprite", inputFieldUserID.text, inputFieldNickname.text, inputFieldTime.text, inputFieldContent.text);
        }
    }

    public void OnBrushCommentForSprite(byte iResCode)
    {
        string sTips = string.Empty;
        // A result code of 0 means failure; any other value is reported as success.
        if (iResCode == 0)
        {
            sTips = "添加失败";
        }
        else
        {
            sTips = "添加成功";
        }

        // Loads the same tip prefab for both outcomes and creates it under this panel's transform,
        // so the tip appears over the panel.
        GameObject oErrorTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject oErrorTipsObj = Instantiate(oErrorTips, transform);
        ErrorTipsCtl oErrorTipsCtl = oErrorTipsObj.GetComponent<ErrorTipsCtl>();
        oErrorTipsCtl.Show(sTips, 0.125f, 1.0f, 0.25f);
    }
}
