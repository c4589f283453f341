/*
 * Records the chosen chat type in a static field that other code can read, and sets the panel
 * title to match it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChooseChatMode : MonoBehaviour
{
    /// <summary>
    /// 聊天类型：1文字，2语音，3语音通话，4视频通话
    /// </summary>
    public static byte iChatType;

    public Text txtTitle;

    public void RefreshPanel(byte iType)
    {
        iChatType = iType;
        // Types outside 1 to 4 still update iChatType but leave the title text unchanged.
        if (iType == 1)
        {
            txtTitle.text = "文字聊天";
        }
        else if (iType == 2)
        {
            txtTitle.text = "语音聊天";
        }
        else if (iType == 3)
        {
            txtTitle.text = "语音通话";
        }
        else if (iType == 4)
        {
            txtTitle.text = "视频通话";
        }
    }
}
