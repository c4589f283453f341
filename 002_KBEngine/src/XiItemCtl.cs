/*
 * Fills one acquaintance row from a MESSAGE_ITEM: cached or downloaded avatar, nickname, level
 * badge, a level-colored axis and a time text. InitData stores dbID and the level that the home
 * page button later uses. A level above 0 fires "SearchSomeOneByDBID" and opens Panel_HomePage. A
 * level of 0 shows an error tip. Rows named with either of two fixed nicknames show their
 * remaining lifetime instead of the meeting date.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using System.IO;

public class XiItemCtl : MonoBehaviour
{
    public RawImage rawImgAvatar;
    public Text txtNickname;
    public Image imgLevel;
    public Text txtLevel;
    public RawImage rawImgAxis;
    public RawImage rawImgDot;
    public Text txtTime;
    public Button btnViewHomePage;

    private ulong dbID;
    private byte iSpriteLevel;

    // Use this for initialization
    void Start ()
    {
        btnViewHomePage.onClick.AddListener(OnClickViewHomePageBtn);
    }
    void OnDestroy()
    {
        btnViewHomePage.onClick.RemoveListener(OnClickViewHomePageBtn);
    }

    private void OnClickViewHomePageBtn()
    {
        //有权限访问主页
        if (iSpriteLevel > 0)
        {
            KBEngine.Event.fireIn("SearchSomeOneByDBID", new object[] { dbID });
            GameObject.Find("Canvas").transform.Find("Panel_HomePage").gameObject.SetActive(true);
            GameObject.Find("Canvas").transform.Find("Panel_HomePage").GetComponent<UIHomePage>().RefreshBufferLineColor(iSpriteLevel);
        }
        else
        {
            GameObject goTemp = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            // The tip is parented four transforms above this row, so changing the row's place in
            // the hierarchy changes where the tip appears.
            GameObject goErrorTips = Instantiate(goTemp, transform.parent.parent.parent.parent);

            goErrorTips.GetComponent<ErrorTipsCtl>().Show("Ta还没有自己的主页哦~", 0.125f, 1.0f, 0.25f);
        }
    }

    public void InitData(MESSAGE_ITEM oItem)
    {
        dbID = oItem.dbID;
        iSpriteLevel = oItem.spriteLevel;

        //头像
        if (File.Exists(GlobalTools.GetCachedAvatarFilePathByDBID(oItem.dbID)) && GlobalTools.IsNewestAvatar(oItem.dbID, oItem.avatar))
        {
            StartCoroutine(GlobalTools.LoadImgByFilePath(GlobalTools.GetCachedAvatarFilePathByDBID(oItem.dbID), rawImgAvatar, false));
        }
        else
        {
            StartCoroutine(LoadImgByUrl(oItem.avatar, rawImgAvatar, GlobalTools.GetCachedAvatarFilePathByDBID(oItem.dbID)));
        }

        //昵称
        txtNickname.text = oItem.nickname;

        //等级、徽标
        if (oItem.spriteLevel > 0 && oItem.nickname != "失落的精灵")
        {
            imgLevel.gameObject.SetActive(true);
            txtLevel.gameObject.SetActive(true);
            imgLevel.sprite = Resources.Load("SpriteLevel/lv" + oItem.spriteLevel, typeof(Sprite)) as Sprite;
            txtLevel.text = "LV" + oItem.spriteLevel;
        }

        //轴原点颜色
        switch (oItem.spriteLevel)
        {
            case 1:
                rawImgAxis.color = new Color(0.023f, 208 / 255f, 74 / 255f, 1.0f);
                break;
            case 2:
                rawImgAxis.color = new Color(62 / 255f, 174 / 255f, 1f, 1.0f);
                break;
            case 3:
                rawImgAxis.color = new Color(95 / 255f, 97 / 255f, 1f, 1.0f);
                break;
            case 4:
                rawImgAxis.color = new Color(219 / 255f, 77 / 255f, 242 / 255f, 1.0f);
                break;
            case 5:
                rawImgAxis.color = new Color(1f, 230 / 255f, 53 / 255f, 1.0f);
                break;
            case 6:
                rawImgAxis.color = new Color(1f, 90 / 255f, 79 / 255f, 1.0f);
                break;
            case 7:
                rawImgAxis.color = new Color(1f, 0.39f, 0.39f, 1.0f);
                break;
            default:
                break;
        }

        //相识日期
        if (oItem.nickname == "失落的精灵" || oItem.nickname == "逝去的回忆")
        {
            int iRemainLife = UIXi.GetUpsetSpriteRemainLifeByMinute(oItem.meetTime, oItem.totalChatMinute);
            txtTime.text = FormatMinitesLifeToDayAndHour(iRemainLife);
        }
        else
        {
            txtTime.text = "相识于" + GlobalTools.ConvertTimestampToYueAndRi(oItem.meetTime);
        }
    }

    //格式化分钟到xx天 xx小时 xx分
    private string FormatMinitesLifeToDayAndHour(int iMinutesLife)
    {
        // 45 gives "45" plus the minutes suffix. Exactly 60 also stays in this branch.
        if (iMinutesLife <= 60) //小于等于一小时
        {
            return iMinutesLife.ToString() + "分钟后消失";
        }
        else if (iMinutesLife <= 24 * 60) //小于等于一天
        {
            string sHour = (iMinutesLife / 60).ToString() + "小时";
            if (iMinutesLife % 60 > 0)
            {
                sHour += (iMinutesLife % 60).ToString() + "分钟后消失";
            }
            else
            {
                sHour += "后消失";
            }

            return sHour;
        }
        else
        {
            // Leftover minutes are dropped here. 1500 gives 1 day 1 hour, since 1500 % 1440 = 60
            // and 60 / 60 = 1. 1450 gives only 1 day, since its remainder of 10 minutes makes 0
            // hours.
            string sDay = (iMinutesLife / (24 * 60)).ToString() + "天";
            if ((iMinutesLife % (24 * 60) / 60) > 0)
            {
                sDay += (iMinutesLife % (24 * 60) / 60).ToString() + "小时后消失";
            }
            else
            {
                sDay += "后消失";
            }

            return sDay;
        }
    }

    //根据URL加载网络图片
    public IEnumerator LoadImgByUrl(string sUrl, RawImage rawImg, string sPath)
    {
        WWW www = new WWW(sUrl);
        yield return www;

        // On a failed download, the coroutine stops before touching the texture or the cache file.
        if (www.error != null)
        {
            yield break;
        }
        rawImg.texture = www.texture;

        // The downloaded texture is cast to Texture2D so it can be encoded as PNG. The result
        // overwrites the cache file at sPath, which the cached branch of InitData reads next time.
        byte[] pngData = ((Texture2D)rawImg.texture).EncodeToPNG();
        File.WriteAllBytes(sPath, pngData);
    }
}
