/*
 * Fills one comment row with the nickname, the content and the comment's date, which
 * GlobalTools.ConvertStringToDateTime formats from its string form.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 留言项脚本
/// </summary>
public class CommentItemCtl : MonoBehaviour {

    public Text txtNickname;
    public Text txtTime;
    public Text txtContent;

    public void InitData(KBEngine.SPRITE_COMMENT oItem)
    {
        txtNickname.text = oItem.nickname;
        txtTime.text = GlobalTools.ConvertStringToDateTime(oItem.date.ToString());
        txtContent.text = oItem.content;
    }
}
