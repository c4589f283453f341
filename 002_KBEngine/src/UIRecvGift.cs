/*
 * Plays received-gift notices one at a time from a queue. RecvOneGift enqueues a gift and starts
 * PlayNext when nothing is playing. PlayNext fills the bubble and the scrolling text; then Update
 * slides the bubble in, ShowDanMuBg fills the banner, DanMuRoll scrolls the text across it, and
 * HideDanMuBg empties the banner and calls PlayNext again. bPlaying stays true through the whole
 * chain, so new gifts only queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIRecvGift : MonoBehaviour
{
    /// <summary>
    /// Holds one queued gift: sender nickname, avatar URL, the gift type used to index the
    /// GlobalGift tables, and the count.
    /// </summary>
    class CGiftData { public string sNickname, sAvatar; public byte iType; public ushort iCnt;
        public CGiftData(string sNickname, string sAvatar, byte iType, ushort iCnt) {
            this.sNickname = sNickname;
            this.sAvatar = sAvatar;
            this.iType = iType;
            this.iCnt = iCnt;
        }
    }
    
    public Transform transBubble, transDanMu;                  /// 气泡Prefab，弹幕背景
    public RawImage rawImgAvatar;                               /// 用户头像
    public Text txtGiftName, txtGiftCnt, txtRollTips;          /// 礼物名，礼物个数，滚动条文字
    public RawImage rawImgGiftIcon;                             /// 礼物图标

    bool bBubbleIn, bPlaying;
    Queue<CGiftData> qData = new Queue<CGiftData>();
    byte iFps = 20;
    float fRollTime = 10f;
    float fIconMaxWidth = 165f, fIconMaxHeight = 80f;
    
	void Update () {
		if (bBubbleIn)
        {
            Vector3 trans = transBubble.GetComponent<RectTransform>().anchoredPosition;
            Vector3 transIn = new Vector3(30f, 0f, 1f);
            trans = Vector3.Lerp(trans, transIn, Time.deltaTime * 8f);
            transBubble.GetComponent<RectTransform>().anchoredPosition = trans;
            // Lerp only approaches its target, so the slide ends once x is within 10 units; the
            // bubble is left there rather than snapped into place.
            if (Mathf.Abs(transIn.x - trans.x) < 10f)
            {
                bBubbleIn = false;
                InvokeRepeating("ShowDanMuBg", 0f, 1f / iFps);
            }
        }
	}

    public void RecvOneGift(string sNickname, string sAvatar, byte iType, ushort iCnt)
    {
        qData.Enqueue(new CGiftData(sNickname, sAvatar, iType, iCnt));
        if (!bPlaying) PlayNext();
    }

    void PlayNext()
    {
        if (qData.Count > 0)
        {
            bPlaying = true;
            CGiftData oData = qData.Dequeue();
            StartCoroutine(GlobalTools.LoadImgByUrl(oData.sAvatar, rawImgAvatar, false));
            txtGiftName.text = GlobalGift.dName[oData.iType];
            rawImgGiftIcon.texture = Resources.Load("Gift/" + GlobalGift.dRes[oData.iType], typeof(Texture)) as Texture;
            txtGiftCnt.text = "X  <size=55>" + oData.iCnt + "</size>";
            // The shown value is price × count × 0.8 to two decimals; for example, price 10 and
            // count 3 give "24.00".
            txtRollTips.text = "<color=#76daf6><b>" + oData.sNickname + "</b></color>向您赠送了<color=#ba76f3><b><i>" + GlobalGift.dName[oData.iType] + " X" + oData.iCnt.ToString() + "</i></b></color>，价值<color=#ff4a4a><b><size=40><i>" + (GlobalGift.dMoney[oData.iType] * oData.iCnt * 0.8f).ToString("0.00") + "</i></size></b></color>现金，已到账请查收！";
            float fRatio = (float)rawImgGiftIcon.texture.width / (float)rawImgGiftIcon.texture.height;
            float fHight = fIconMaxHeight, fWidth = fIconMaxHeight * fRatio;
            // Fits the icon into 165×80 while keeping its aspect ratio: a 400×100 texture (ratio
            // 4) would be 320 wide, so it becomes 165×41.25.
            if (fWidth > fIconMaxWidth) { fHight = fIconMaxWidth / fRatio; fWidth = fIconMaxWidth; }
            rawImgGiftIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, fHight);
            bBubbleIn = true;
        }
    }

    void ShowDanMuBg()
    {
        transDanMu.GetComponent<Image>().fillAmount += 0.1f;
        if (transDanMu.GetComponent<Image>().fillAmount >= 1f)
        {
            // CancelInvoke runs before HideBubble is scheduled, so this call does not drop that
            // invoke.
            CancelInvoke();
            InvokeRepeating("DanMuRoll", 0f, 1f / iFps);
            Invoke("HideBubble", 3.5f);
        }
    }

    void HideDanMuBg()
    {
        transDanMu.GetComponent<Image>().fillAmount -= 0.1f;
        if (transDanMu.GetComponent<Image>().fillAmount <= 0f) {
            CancelInvoke();
            txtRollTips.gameObject.SetActive(true);
            bPlaying = false; PlayNext();
        }
    }

    void DanMuRoll()
    {
        float fWid = 1334f * Screen.width / Screen.height;
        Vector3 transTips = txtRollTips.GetComponent<RectTransform>().anchoredPosition;
        // The text travels fWid every fRollTime seconds and stops after fWid + 840. At 1920×1080,
        // fWid ≈ 2371.6 and the step ≈ 11.9, so the roll takes about 271 ticks, or about 13.5 s.
        transTips.x -= fWid / (fRollTime * iFps);
        if (transTips.x <= -(fWid + 840f))
        {
            transTips.x = 0f;
            CancelInvoke();
            // The text is hidden while the banner empties, and HideDanMuBg shows it again at x = 0
            // for the next gift.
            txtRollTips.gameObject.SetActive(false);
            InvokeRepeating("HideDanMuBg", 0f, 1f / iFps);
        }
        txtRollTips.GetComponent<RectTransform>().anchoredPosition = transTips;
    }

    /// <summary>
    /// Moves the bubble to x = −550, which is where the next slide-in starts from.
    /// </summary>
    void HideBubble() { transBubble.GetComponent<RectTransform>().anchoredPosition = new Vector2(-550, transBubble.GetComponent<RectTransform>().anchoredPosition.y); }
}
