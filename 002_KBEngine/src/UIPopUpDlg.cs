/*
 * Runs the sign-in popup: a meet-gift dialog and an animated result showing the luck level and the
 * coins received. Accepting the gift (type 0) and PopUpSignInEffectDlg (type 1) each fire the
 * SignIn KBE event. The reply, OnSignIn, adds the coins to GlobalData.nameCard and starts a 20-fps
 * chain of repeating invokes: first PlayCoinEffect spins and fades the coin, then
 * PlaySignInResEffect fades in the result. The frame counter and rotation factor are shared by
 * both phases, and ResetPanel restores them on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using Event = KBEngine.Event;

public class UIPopUpDlg : MonoBehaviour {
    #region 装备类参数
    public GameObject panelWuC;
    public GameObject panelWuS;
    // 见面礼
    public GameObject goDlgMeetGift;
    public GameObject goDlgSignInEffect;
    public Button btnMeetGiftClose;
    public Button btnMeetGiftAccept;
    public Text txtMeetGiftTips;

    // 签到结果
    public Transform transSignInCoinIcon;
    public Text txtSignInLuckyLevel;
    public Text txtSignInLuckyCoin;
    public GameObject goSignInColorBarTop;
    public GameObject goSignInColorBarBtm;
    public GameObject goSignInBalloon;
    public Button btnSignInClose;
    #endregion

    #region 内部变量
    /// <summary>
    /// Set by whichever method fires SignIn and read in OnSignIn: 0 from the meet-gift button, 1
    /// from PopUpSignInEffectDlg.
    /// </summary>
    private byte bSignInType; // 见面礼还是正常签到
    private byte bLuckyLevel; // 幸运程度
    private float fLuckyCoin; // 幸运币

    /// <summary>
    /// Counts ticks in the coin fade and then in the result fade; each phase ends when the count
    /// reaches iFps, i.e. after 20 ticks.
    /// </summary>
    private byte iExeFrameNum = 0;
    /// <summary>
    /// Divisor of the per-tick spin angle; it grows by 0.4 each tick, so the coin slows down from
    /// 40 degrees per tick at 2.5.
    /// </summary>
    private float fRotFactor = 2.5f;
    /// <summary>
    /// Sets both the invoke rate and the number of ticks per phase. Fades step alpha by amounts
    /// divided by it, so each fade lasts one second at 0.05 s per tick.
    /// </summary>
    private byte iFps = 20; // 帧率
    #endregion

    /// <summary>
    /// 启用响应事件
    /// </summary>
    void OnEnable() {
        // 注册按钮事件
        btnMeetGiftClose.onClick.AddListener(OnClickMeetGiftCloseBtn);
        btnMeetGiftAccept.onClick.AddListener(OnClickMeetGiftAcceptBtn);
        btnSignInClose.onClick.AddListener(OnClickSignInCloseBtn);

        // 注册KBE事件
        Event.registerOut("OnSignIn", this, "OnSignIn");

        PreparePanel();
    }

    void OnDisable() {
        // 注销按钮事件
        btnMeetGiftClose.onClick.RemoveListener(OnClickMeetGiftCloseBtn);
        btnMeetGiftAccept.onClick.RemoveListener(OnClickMeetGiftAcceptBtn);
        btnSignInClose.onClick.RemoveListener(OnClickSignInCloseBtn);

        // 注销KBE事件
        Event.deregisterOut(this);

        ResetPanel();
    }

    void OnClickMeetGiftCloseBtn() {
        this.gameObject.SetActive(false);
    }

    void OnClickMeetGiftAcceptBtn() {
        goDlgMeetGift.SetActive(false);
        bSignInType = 0;
        Event.fireIn("SignIn", bSignInType);
    }

    void OnClickSignInCloseBtn() {
        this.gameObject.SetActive(false);
        
        // 刷新属性面板
        if (panelWuC.activeSelf) {
            panelWuC.GetComponent<UIWuC>().UpdateNameCard();
        }
        else if (panelWuS.activeSelf) {
            panelWuS.GetComponent<UIWuS>().UpdateNameCard();
        }
    }

    /// <summary>
    /// 签到事件
    /// </summary>
    /// <param name="iType">幸运级别</param>
    /// <param name="fCoin">幸运币</param>
    public void OnSignIn(byte iType, float fCoin) {
        // 更新NameCard
        GlobalData.nameCard.coin += fCoin;

        // 保存签到数据
        bLuckyLevel = iType;
        fLuckyCoin = fCoin;

        // 播放签到动画
        goDlgSignInEffect.SetActive(true);
        InvokeRepeating("PlayCoinEffect", 0f, 1f / iFps);

        // 记录签到日期
        if (bSignInType == 0) {
            GlobalData.nameCard.timeLastSignIn = 1u;
        }
        else {
            if (GlobalData.nameCard.timeLastSignIn == 0u || 
                GlobalData.nameCard.timeLastSignIn == 1u) {
                goDlgSignInEffect.GetComponent<AudioSource>().Play();
            }
            GlobalData.nameCard.timeLastSignIn = GlobalTools.GetServerTime();
        }
    }

    /// <summary>
    /// 弹出签到结果
    /// </summary>
    public void PopUpSignInEffectDlg() {
        goDlgMeetGift.SetActive(false);
        bSignInType = 1;
        Event.fireIn("SignIn", bSignInType);
    }
    
    /// <summary>
    /// 弹出见面礼
    /// </summary>
    public void PopUpMeetGiftDlg() {
        // Only plays this object's AudioSource.
        this.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// 初始化对话框
    /// </summary>
    void PreparePanel() {
        // 见面礼
        string strSex = GlobalData.nameCard.sex == (byte)SexType.Girl ? "小哥哥" : "小姐姐";
        txtMeetGiftTips.text = "快去找心仪的客服" + strSex + "下单叭~";
    }

    /// <summary>
    /// 重置对话框数据
    /// </summary>
    void ResetPanel() {
        // 重置强度
        fRotFactor = 2.5f;
        iExeFrameNum = 0;

        // 重置元素透明度
        for (byte i = 0; i < 6; i++) {
            SetElemAlpha(i, true);
        }

        // 重置各元素显隐
        ResetElemShowOrHide();
    }

    /// <summary>
    /// 动态旋转与灵币
    /// </summary>
    void PlayCoinEffect() {
        // The angle per tick is 100 / fRotFactor: 40 degrees at 2.5, about 34.5 at 2.9. After 12
        // ticks the factor reaches 7.3, and from then on each tick also fades the coin while it
        // keeps spinning.
        transSignInCoinIcon.Rotate(Vector3.up, 100 / fRotFactor);
        fRotFactor = fRotFactor + 0.4f;

        if (fRotFactor >= 7) {
            SetCoinForm(1);
            // SetCoinForm(1) has already counted this tick, so after 20 fading ticks the coin
            // alpha has gone from 1 to 0. The phase then ends, the result texts are filled,
            // SetCoinForm(0) resets the coin and zeroes the counter, and the result fade begins.
            if (iExeFrameNum >= iFps) {
                this.CancelInvoke();
                RefreshLuckyLevelView(bLuckyLevel);
                SetCoinForm(0);
                InvokeRepeating("PlaySignInResEffect", 0f, 1f / iFps);
            }
        }
    }

    /// <summary>
    /// 展示签到结果
    /// </summary>
    void PlaySignInResEffect() {
        // Each tick raises all six alphas. After 20 ticks the top bar reaches 0.784, the balloon
        // 0.5 and the rest 1, and the close button appears.
        for (byte i = 0; i < 6; i++) {
            SetElemAlpha(i, false);
        }

        iExeFrameNum++;
        if (iExeFrameNum >= iFps) {
            this.CancelInvoke();
            btnSignInClose.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置元素透明度
    /// </summary>
    /// <param name="iIdx">元素编号</param>
    /// <param name="bReset">是否重置</param>
    void SetElemAlpha(byte iIdx, bool bReset) {
        Color color = new Color();
        switch (iIdx) {
            case 0: // top color bar
                color = goSignInColorBarTop.GetComponent<RawImage>().color;
                // Non-reset steps are sized so that 20 calls from the starting value reach the
                // element's final alpha.
                color.a = bReset ? 0f : color.a + 0.784f / iFps;
                goSignInColorBarTop.GetComponent<RawImage>().color = color;
                break;
            case 1: // coin icon
                color = transSignInCoinIcon.GetComponent<RawImage>().color;
                color.a = bReset ? 1f : color.a + 1f / iFps;
                transSignInCoinIcon.GetComponent<RawImage>().color = color;
                break;
            case 2: // bottom color bar
                color = goSignInColorBarBtm.GetComponent<RawImage>().color;
                color.a = bReset ? 0f : color.a + 1f / iFps;
                goSignInColorBarBtm.GetComponent<RawImage>().color = color;
                break;
            case 3: // balloon
                color = goSignInBalloon.GetComponent<RawImage>().color;
                color.a = bReset ? 0f : color.a + 0.50f / iFps;
                goSignInBalloon.GetComponent<RawImage>().color = color;
                break;
            case 4: // lucky level
                color = txtSignInLuckyLevel.color;
                color.a = bReset ? 0f : color.a + 1f / iFps;
                txtSignInLuckyLevel.color = color;
                break;
            case 5: // lucky coin
                color = txtSignInLuckyCoin.color;
                color.a = bReset ? 0f : color.a + 1f / iFps;
                txtSignInLuckyCoin.color = color;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置与灵币形式
    /// </summary>
    /// <param name="iType">初始化还是展示带消失</param>
    void SetCoinForm(byte iType) {
        Color color = transSignInCoinIcon.GetComponent<RawImage>().color;
        if (iType == 0) {
            // 初始化
            color.a = 0f;
            transSignInCoinIcon.rotation = new Quaternion(0f, 0f, 0f, 0f);
            iExeFrameNum = 0;
        }
        else if (iType == 1) {
            // 展示带消失
            color.a = color.a - 1f / iFps;
            iExeFrameNum++;
        }
        transSignInCoinIcon.GetComponent<RawImage>().color = color;
    }

    /// <summary>
    /// 控制元素显隐
    /// </summary>
    void ResetElemShowOrHide() {
        btnSignInClose.gameObject.SetActive(false);
        goSignInColorBarBtm.SetActive(true);
        goSignInBalloon.SetActive(true);
    }

    /// <summary>
    /// 刷新幸运级别
    /// </summary>
    /// <param name="iLevel">幸运级别</param>
    void RefreshLuckyLevelView(byte iLevel) {
        // Level 1 hides both the bottom bar and the balloon, level 2 hides only the balloon, and
        // any other value shows both. ResetElemShowOrHide shows both again on the next disable.
        if (iLevel == 1) {
            txtSignInLuckyLevel.text = "恭喜获得小幸运";
            goSignInColorBarBtm.SetActive(false);
            goSignInBalloon.SetActive(false);
        }
        else if (iLevel == 2) {
            txtSignInLuckyLevel.text = "恭喜获得大幸运";
            goSignInColorBarBtm.SetActive(true);
            goSignInBalloon.SetActive(false);
        }
        else {
            txtSignInLuckyLevel.text = "恭喜获得超级幸运";
            goSignInColorBarBtm.SetActive(true);
            goSignInBalloon.SetActive(true);
        }

        txtSignInLuckyCoin.text = fLuckyCoin.ToString("0.00") + "与灵币已到账";
    }
}
