/*
 * Fills one sprite row from a SPRITE_ITEM: avatar, nickname, level badge, sex and age, area,
 * character, state and score. InitData must run first, because the home page button reads the item
 * it stored. A click copies that item into the static oCurSelSpriteItem. It then fires
 * "ReqSpriteHomePage" with the item's dbID through the KBEngine event system, and opens
 * Panel_HomePage under Canvas with the sprite's level. The avatar starts as a faded default image
 * and is replaced only if its download succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KBEngine;

//for lingDetailUI
public class LingItemCtl : MonoBehaviour
{
    public Button btnViewHomePage;
    public RawImage rawImgAvatar;
    public Text txtNickname;
    public Image imgLevelBg;
    public Text txtLevel;
    public GameObject goSexAndAge;
    public Text txtArea;
    public Text txtCharacter;
    public Text txtSpriteState;
    public Transform transStar;
    public Text txtScore;

    

    /// <summary>
    /// Static, so it holds the last clicked item from any row, as the same SPRITE_ITEM reference
    /// that row got in InitData.
    /// </summary>
    public static SPRITE_ITEM oCurSelSpriteItem;

    private SPRITE_ITEM oData;

    void OnEnable()
    {
        // The listener is added on enable and removed on disable, so re-enabling a pooled or
        // hidden row never registers the click twice.
        btnViewHomePage.onClick.AddListener(OnClickViewHomePageBtn);
    }

    void OnDisable()
    {
        btnViewHomePage.onClick.RemoveListener(OnClickViewHomePageBtn);
    }

    private void OnClickViewHomePageBtn()
    {
        // Stored before the event fires and the panel opens, so the selection is set by the time
        // either of them runs.
        oCurSelSpriteItem = oData;

        KBEngine.Event.fireIn("ReqSpriteHomePage", new object[] { oData.dbID });

        GameObject.Find("Canvas").transform.Find("Panel_HomePage").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("Panel_HomePage").GetComponent<UIHomePage>().RefreshBufferLineColor(oData.spriteLevel);
    }

    public void InitData(SPRITE_ITEM oItem)
    {
        oData = oItem;

        // The default avatar is shown at 40% alpha. LoadImgByUrl raises alpha to 1 only on
        // success, so a failed download leaves the faded default.
        rawImgAvatar.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
        rawImgAvatar.texture = Resources.Load("Avatar/DefAvatar", typeof(Texture)) as Texture;
        StartCoroutine(LoadImgByUrl(oItem.avatar, rawImgAvatar));

        txtNickname.text = oItem.nickname;
        // The level picks both the badge asset and the label: level 3 loads "SpriteLevel/lv3" and
        // shows "LV3".
        imgLevelBg.sprite = Resources.Load("SpriteLevel/lv" + oItem.spriteLevel, typeof(Sprite)) as Sprite;
        txtLevel.text = "LV" + oItem.spriteLevel;

        goSexAndAge.GetComponent<SexAndAgeCtl>().InitData(oItem.sex, GlobalTools.GetAgeByBirthDate(oItem.birthday).ToString());
        txtArea.text = oItem.area;
        txtCharacter.text = oItem.character;
        UpdateSpriteState(oItem.spriteState);
        // The score is truncated, not rounded, so 99.7 shows as "99".
        txtScore.text = ((int)oItem.averageScore).ToString();

        // Only a truncated score of exactly 100 moves the star to x = -90; every other score uses
        // -80. The star's y position is kept either way.
        if ((int)oItem.averageScore == 100)
        {
            Vector2 pos = transStar.GetComponent<RectTransform>().anchoredPosition;
            transStar.GetComponent<RectTransform>().anchoredPosition = new Vector2(-90f, pos.y);
        }
        else
        {
            Vector2 pos = transStar.GetComponent<RectTransform>().anchoredPosition;
            transStar.GetComponent<RectTransform>().anchoredPosition = new Vector2(-80f, pos.y);
        }
    }

    private void UpdateSpriteState(byte state)
    {
        // Off shows grey text and On shows green. Any other byte value falls through to the last
        // branch and shows red-orange.
        if (state == (byte)SpriteStateType.Off)
        {
            txtSpriteState.text = "不接单";
            txtSpriteState.color = new Color(173 / 255f, 173 / 255f, 173 / 255f, 1.0f);
        }
        else if (state == (byte)SpriteStateType.On)
        {
            txtSpriteState.text = "接单";
            txtSpriteState.color = new Color(9 / 255f, 241 / 255f, 117 / 255f, 1.0f);
        }
        else
        {
            txtSpriteState.text = "正在服务";
            txtSpriteState.color = new Color(253 / 255f, 86 / 255f, 60 / 255f, 1.0f);
        }
    }

    //根据URL加载网络图片
    private IEnumerator LoadImgByUrl(string sUrl, RawImage rawImg)
    {
        // Uses the legacy WWW class. On error, the texture and faded color set by InitData stay as
        // they are, and the request is disposed in both cases.
        WWW www = new WWW(sUrl);
        yield return www;

        if (www.error == null)
        {
            rawImg.texture = www.texture;
            rawImg.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        www.Dispose();
    }
}
