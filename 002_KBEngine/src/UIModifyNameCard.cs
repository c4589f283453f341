/*
 * Lets the user edit their name card: avatar, nickname, sex, birthday, area and signature.
 * OnEnable wires the buttons, subscribes to the server's OnSetNameCard reply and to bottom-dialog
 * clicks, and fills the fields from GlobalData.nameCard. OnDisable undoes each of these, so the
 * two must stay paired. Pressing OK validates the fields, locks the button, and then uploads a
 * local avatar, saves a copy of an https avatar, or skips the avatar. Each path ends in Modify,
 * which fires ModifyNameCard. The OnSetNameCard reply stores the new card, unlocks the button,
 * closes the panels and refreshes the matching profile view.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UIModifyNameCard : MonoBehaviour
{
    public GameObject panelWuC;
    public GameObject panelWuS;
    public GameObject panelSettingS;
    public Button btnBack;
    public RawImage rawimgAvatar;
    public Button btnSetAvatar;
    public InputField inputFieldNickname;
    public Button btnSelSex;
    public Button btnSelBirthday;
    public Button btnSelArea;
    public InputField inputFieldSign;
    public Button btnOk;
    public GameObject panelSelBirthday;
    public Button btnPanelSelBirthdayFinish;
    public Button btnPanelSelBirthdayExit;
    public GameObject panelSelArea;
    public Button btnPanelSelAreaFinish;
    public Button btnPanelSelAreaExit;

    private void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnSetAvatar.onClick.AddListener(OnClickSetAvatarBtn);
        btnSelSex.onClick.AddListener(OnClickSelSexBtn);
        btnSelBirthday.onClick.AddListener(OnClickSelBirthdayBtn);
        btnSelArea.onClick.AddListener(OnClickSelAreaBtn);
        btnOk.onClick.AddListener(OnClickOkBtn);
        btnPanelSelBirthdayFinish.onClick.AddListener(OnClickPanelSelBirthdayFinishBtn);
        // The exit button shares the finish handler, so closing the birthday panel either way
        // writes the picker's current date onto the button.
        btnPanelSelBirthdayExit.onClick.AddListener(OnClickPanelSelBirthdayFinishBtn);
        btnPanelSelAreaFinish.onClick.AddListener(OnClickPanelSelAreaFinishBtn);
        // The same holds for the area panel: exit also applies the current province and city.
        btnPanelSelAreaExit.onClick.AddListener(OnClickPanelSelAreaFinishBtn);

        KBEngine.Event.registerOut("OnSetNameCard", this, "OnSetNameCard");
        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;

        PreparePanel();
    }

    private void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnSetAvatar.onClick.RemoveListener(OnClickSetAvatarBtn);
        btnSelSex.onClick.RemoveListener(OnClickSelSexBtn);
        btnSelBirthday.onClick.RemoveListener(OnClickSelBirthdayBtn);
        btnSelArea.onClick.RemoveListener(OnClickSelAreaBtn);
        btnOk.onClick.RemoveListener(OnClickOkBtn);
        btnPanelSelBirthdayFinish.onClick.RemoveListener(OnClickPanelSelBirthdayFinishBtn);
        btnPanelSelBirthdayExit.onClick.RemoveListener(OnClickPanelSelBirthdayFinishBtn);
        btnPanelSelAreaFinish.onClick.RemoveListener(OnClickPanelSelAreaFinishBtn);
        btnPanelSelAreaExit.onClick.RemoveListener(OnClickPanelSelAreaFinishBtn);

        // Removes every KBEngine registration this object made. A disabled panel then gets no
        // OnSetNameCard calls, and re-enabling does not register twice.
        KBEngine.Event.deregisterOut(this);
        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;

        ResetPanel();
    }

    private void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
            OnClickBackBtn();
    }

    /// <summary>
    /// 方法 OnClickBackBtn 返回按钮点击响应
    /// </summary>
    private void OnClickBackBtn()
    {
        // Clearing the pending path means a chosen but unsubmitted avatar is not uploaded on the
        // next OK.
        GlobalData.avatarFilePath = string.Empty;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 方法 OnClickSetAvatarBtn 现实Dialog2 更改头像底部对话框
    /// </summary>
    private void OnClickSetAvatarBtn()
    {
        GameObject obj = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject dlg = Instantiate(obj, transform);
        // Colour components are divided by 255 because Unity colours take values from 0 to 1.
        // OnClickBtmDlgBtns here reacts only to DLG18, so the choice from this DLG14 dialog is
        // handled outside this class.
        dlg.GetComponent<BtmDlgCtl>().MoveIn("随机生成", "相册", "取消", new Color(0f / 255f, 122f / 255f, 255f / 255f, 255f / 255f), new Color(254f / 255f, 44f / 255f, 85f / 255f, 255f / 255f), new Color(0f / 255f, 122f / 255f, 255f / 255f, 255f / 255f), DlgDef.DLG14, false);
    }

    /// <summary>
    /// 方法 OnClickSelSexBtn 现实Dialog3 选择性别底部对话框
    /// </summary>
    private void OnClickSelSexBtn()
    {
        GameObject obj = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject dlg = Instantiate(obj, transform);
        dlg.GetComponent<BtmDlgCtl>().MoveIn("男生", "女生", "取消", new Color(0f / 255f, 122f / 255f, 255f / 255f, 255f / 255f), new Color(254f / 255f, 44f / 255f, 85f / 255f, 255f / 255f), new Color(0f / 255f, 122f / 255f, 255f / 255f, 255f / 255f), DlgDef.DLG18, true);	// 选择性别
    }

    private void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        // Indexes 1 and 2 match the first two labels passed in OnClickSelSexBtn. Any other index,
        // such as the third button, leaves the text unchanged. These labels must stay identical to
        // the ones Modify and OnClickOkBtn test.
        if (dlgNo == DlgDef.DLG18 && idx == 1)
            btnSelSex.GetComponentInChildren<Text>().text = "男生";
        else if (dlgNo == DlgDef.DLG18 && idx == 2)
            btnSelSex.GetComponentInChildren<Text>().text = "女生";
    }

    private void OnClickSelBirthdayBtn()
    {
        panelSelBirthday.SetActive(true);
    }

    private void OnClickSelAreaBtn()
    {
        panelSelArea.SetActive(true);
    }

    private void OnClickPanelSelBirthdayFinishBtn()
    {
        // Builds the display text from the picker statics, so Y, M and D become Y年M月D日. Modify
        // later reads the same statics, not this text.
        string sBirthday = BirthdayPicker.iCurSelYear + "年" + BirthdayPicker.iCurSelMonth + "月" + BirthdayPicker.iCurSelDay + "日";
        btnSelBirthday.GetComponentInChildren<Text>().text = sBirthday;
        panelSelBirthday.SetActive(false);
    }

    private void OnClickPanelSelAreaFinishBtn()
    {
        // Indexes GlobalArea with the picker's statics, which AreaPicker.UpdateTime keeps in
        // range. The result reads Province-City.
        string sArea = GlobalArea.Province[AreaPicker.iCurSelProvince] + "-" + GlobalArea.City[AreaPicker.iCurSelProvince][AreaPicker.iCurSelCity];
        btnSelArea.GetComponentInChildren<Text>().text = sArea;
        panelSelArea.SetActive(false);
    }

    /// <summary>
    /// 方法 OnClickOkBtn 完成
    /// </summary>
    private void OnClickOkBtn()
    {
        string sCheck = string.Empty;
        // The checks run in order, and only the first missing field is reported. The three buttons
        // are compared against the 请选择 placeholder they show until a value is set.
        if (inputFieldNickname.text == string.Empty)
            sCheck = "要有昵称哦~";
        else if (btnSelSex.GetComponentInChildren<Text>().text == "请选择")
            sCheck = "要选择性别哦~";
        else if (btnSelBirthday.GetComponentInChildren<Text>().text == "请选择")
            sCheck = "要选择生日哦~";
        else if (btnSelArea.GetComponentInChildren<Text>().text == "请选择")
            sCheck = "要选择地区哦~";

        if (sCheck != string.Empty)
        {
            // 错误提示
            GameObject obj = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject dlg = Instantiate(obj, transform);
            dlg.GetComponent<ErrorTipsCtl>().Show(sCheck, 0.125f, 1f, 0.25f);

            return;
        }

        // Locking the button blocks a second submission. OnSetNameCard unlocks it, and so does
        // ResetPanel, which runs on upload failure or disable.
        btnOk.enabled = false;
        btnOk.GetComponentInChildren<Text>().text = "正在上传...";

        if (GlobalData.avatarFilePath != string.Empty)	// 需要上传
        {
            // An https path skips the Nos upload. SaveAvatarByUrl downloads the image, stores a
            // local copy and sends the URL itself.
            if (GlobalData.avatarFilePath.StartsWith("https://"))    // 从Url生成的，不用再次进行Nos上传了
            {
                StartCoroutine(SaveAvatarByUrl(GlobalData.avatarFilePath));
            }
            else
            {
                // The local save coroutine and the upload start together. The upload's result
                // arrives in FileUploadCallback.
                StartCoroutine(GlobalTools.SaveAvatarByFilePath(GlobalData.avatarFilePath));
                NIM.Nos.NosAPI.Upload2(GlobalData.avatarFilePath, "Avatar", FileUploadCallback, null, null);
            }
        }
        else	// 不传头像
        {
            Modify(string.Empty);
        }
    }

    public void OnSetNameCard(KBEngine.NAME_CARD nameCard, uint iServerTime)
    {
        GlobalData.nameCard = nameCard;

        // 恢复按钮使用以及显示
        btnOk.enabled = true;
        btnOk.GetComponentInChildren<Text>().text = "我写好了";

        gameObject.SetActive(false);
        panelSettingS.SetActive(false);

        // A bSprite of 0 refreshes the UIWuC panel; any other value refreshes the UIWuS panel.
        if (GlobalData.nameCard.bSprite == 0)
            panelWuC.GetComponent<UIWuC>().UpdateNameCard();
        else
            panelWuS.GetComponent<UIWuS>().UpdateNameCard();

        // 错误提示
        GameObject obj = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
        // Parented to transform.parent because this object was just deactivated, and a child of it
        // would not be shown.
        GameObject dlg = Instantiate(obj, transform.parent);
        dlg.GetComponent<ErrorTipsCtl>().Show("修改成功~", 0.125f, 1f, 0.25f);
    }

    /// <summary>
    /// 方法 FileUploadCallback 文件上传完成回调报告
    /// </summary>
    /// <param name="result"></param>
    /// <param name="avatar"></param>
    private void FileUploadCallback(int result, string avatar)
    {
        // Only result 200 goes on to Modify with the uploaded address. Any other result just
        // unlocks the button and shows no tip. Both branches do their Unity work through
        // Loom.QueueOnMainThread.
        if (result == 200)
        {
            Loom.QueueOnMainThread(() =>
            {
                GlobalData.avatarFilePath = string.Empty;
                Modify(avatar);
            });
        }
        else
        {
            Loom.QueueOnMainThread(ResetPanel);
        }
    }

    /// <summary>
    /// 方法 PreparePanel 准备面板内容
    /// </summary>
    private void PreparePanel()
    {
        // With an empty userID nothing is filled in, so the fields keep their current text, such
        // as the 请选择 placeholders.
        if (GlobalData.nameCard.userID != string.Empty)
        {
            StartCoroutine(GlobalTools.LoadImgByUrl(GlobalData.nameCard.avatar, rawimgAvatar, false));
            inputFieldNickname.text = GlobalData.nameCard.nickname;
            btnSelSex.GetComponentInChildren<Text>().text = GlobalData.nameCard.sex == (byte)SexType.Girl ? "女生" : "男生";
            // The stored birthday is dotted (Y.M.D). Its three parts seed BirthdayPicker's
            // statics, so the picker and Modify start from the saved date. A value without three
            // dot-separated numbers makes int.Parse or the indexing throw here.
            string[] strBirthday = GlobalData.nameCard.birthday.Split('.');
            BirthdayPicker.iCurSelYear = int.Parse(strBirthday[0]);
            BirthdayPicker.iCurSelMonth = int.Parse(strBirthday[1]);
            BirthdayPicker.iCurSelDay = int.Parse(strBirthday[2]);
            string sBirthday = strBirthday[0] + "年" + strBirthday[1] + "月" + strBirthday[2] + "日";
            btnSelBirthday.GetComponentInChildren<Text>().text = sBirthday;
            btnSelArea.GetComponentInChildren<Text>().text = GlobalData.nameCard.area;
            inputFieldSign.text = GlobalData.nameCard.sign;
        }
    }

    /// <summary>
    /// 方法 ResetPanel 重置面板内容
    /// </summary>
    private void ResetPanel()
    {
        // Also runs from OnDisable, so leaving the panel mid-upload still leaves the button usable
        // next time.
        btnOk.enabled = true;
        btnOk.GetComponentInChildren<Text>().text = "我写好了";
    }

    /// <summary>
    /// 方法 Modify 更新修改名片
    /// </summary>
    /// <param name="sAvatar">头像网址</param>
    private void Modify(string sAvatar)
    {
        string sNickname = inputFieldNickname.text;
        // Any text containing 女生 sends Girl; everything else sends Boy.
        byte bSex = btnSelSex.GetComponentInChildren<Text>().text.Contains("女生") == true ? (byte)SexType.Girl : (byte)SexType.Boy;
        // Rebuilds the dotted Y.M.D form that PreparePanel splits.
        string sBirthday = BirthdayPicker.iCurSelYear + "." + BirthdayPicker.iCurSelMonth + "." + BirthdayPicker.iCurSelDay;
        string sArea = btnSelArea.GetComponentInChildren<Text>().text;
        string sSign = inputFieldSign.text;

        // 请求修改名片
        // 参数 string 头像网址，string 昵称，byte 性别，string 生日，string 地区，string 签名
        KBEngine.Event.fireIn("ModifyNameCard", sAvatar, sNickname, bSex, sBirthday, sArea, sSign);
    }

    private IEnumerator SaveAvatarByUrl(string sUrl)
    {
        WWW www = new WWW(sUrl);

        yield return www;

        // On a download error the local copy is skipped, but the URL is still sent to Modify.
        if (www.error == null)
        {
            var bytes = www.texture.EncodeToPNG();
            File.WriteAllBytes(GlobalTools.GetMyAvatarFilePath(), bytes);
        }
        GlobalData.avatarFilePath = string.Empty;

        Modify(sUrl);
    }
}
