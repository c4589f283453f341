/*
 * Drives the name-card form shown after login: the user sets nickname, sex, birthday, area and
 * sign, then submits them to the server. Button clicks, bottom-dialog choices and two server
 * replies arrive as callbacks that are attached in OnEnable and detached in OnDisable. Birthday
 * and area are read from the static selections of BirthdayPicker and AreaPicker and copied into
 * button labels; submission then parses those labels. With no avatar, submission first requests a
 * random one and resumes when the reply arrives, after which the server's card reply stores the
 * card and loads the next scene.
 */
using System.Linq;
using KBEngine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Event = KBEngine.Event;

/// <summary>
/// dlgNo names which dialog was shown and idx which of its buttons was pressed.
/// </summary>
public delegate void OnClickBtmDlgBtnsHandler(ushort dlgNo, byte idx);
public delegate void OnClickMdlDlg1BtnHandler(ushort dlgNo);
public delegate void OnClickMdlDlg2BtnLeftHandler(ushort dlgNo);
public delegate void OnClickMdlDlg2BtnRightHandler(ushort dlgNo);

public class UINamecard : MonoBehaviour
{
    //成功登录后显示
    public GameObject panelLogin;

    //设置Panel
    public Button btnBack;
    public Button btnSkip;
    public RawImage rawimgAvatar;
    public Button btnSetAvatar;
    public InputField inputFieldNickname;
    public Button btnSelSex;
    public Button btnSelBirthday;
    public Button btnSelArea;
    public InputField inputFieldSign;
    public Button btnOk;

    //选择生日Panel
    public GameObject panelSelBirthday;
    public Button btnPanelSelBirthdayFinish;
    public Button btnPanelSelBirthdayExit;

    //选择地区Panel
    public GameObject panelSelArea;
    public Button btnPanelSelAreaFinish;
    public Button btnPanelSelAreaExit;

    //是否允许在没有有效头像时进行上传
    private bool bUploadWithoutAvatar;

    // Use this for initialization
    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnSkip.onClick.AddListener(OnClickSkipBtn);
        btnSetAvatar.onClick.AddListener(OnClickSetAvatarBtn);
        btnSelSex.onClick.AddListener(OnClickSelSexBtn);
        btnSelBirthday.onClick.AddListener(OnClickSelBirthdayBtn);
        btnSelArea.onClick.AddListener(OnClickSelAreaBtn);
        btnOk.onClick.AddListener(OnClickOkBtn);

        btnPanelSelBirthdayFinish.onClick.AddListener(OnClickPanelSelBirthdayFinishBtn);
        // The exit button shares the finish handler, so closing the panel still writes the
        // picker's current date into the birthday label.
        btnPanelSelBirthdayExit.onClick.AddListener(OnClickPanelSelBirthdayFinishBtn);

        btnPanelSelAreaFinish.onClick.AddListener(OnClickPanelSelAreaFinishBtn);
        // Closing the area panel likewise commits the picker's current province and city to the
        // label.
        btnPanelSelAreaExit.onClick.AddListener(OnClickPanelSelAreaFinishBtn);

        // The third arguments match the public handlers OnSetNameCard and
        // OnGetRandomAvatarFromPool below; keep them in step when renaming those methods.
        Event.registerOut("OnSetNameCard", this, "OnSetNameCard");
        Event.registerOut("OnGetRandomAvatarFromPool", this, "OnGetRandomAvatarFromPool");

        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;

        PreparePanel();
    }

    private void OnDisable()
    {
        // Each removal mirrors an addition in OnEnable, so re-enabling the panel does not attach a
        // handler twice.
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnSkip.onClick.RemoveListener(OnClickSkipBtn);
        btnSetAvatar.onClick.RemoveListener(OnClickSetAvatarBtn);
        btnSelSex.onClick.RemoveListener(OnClickSelSexBtn);
        btnSelBirthday.onClick.RemoveListener(OnClickSelBirthdayBtn);
        btnSelArea.onClick.RemoveListener(OnClickSelAreaBtn);
        btnOk.onClick.RemoveListener(OnClickOkBtn);

        btnPanelSelBirthdayFinish.onClick.RemoveListener(OnClickPanelSelBirthdayFinishBtn);
        btnPanelSelBirthdayExit.onClick.RemoveListener(OnClickPanelSelBirthdayFinishBtn);

        btnPanelSelAreaFinish.onClick.RemoveListener(OnClickPanelSelAreaFinishBtn);
        btnPanelSelAreaExit.onClick.RemoveListener(OnClickPanelSelAreaFinishBtn);

        // Drops both registrations made with registerOut in OnEnable.
        Event.deregisterOut(this);

        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;

        ResetPanel();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
            OnClickBackBtn();
    }

    private void OnClickBackBtn()
    {
        panelLogin.SetActive(true);
        gameObject.SetActive(false);
    }

    private void OnClickSkipBtn()
    {
        btnSkip.enabled = false;

        string autoLoginTelOrPwd = GlobalPrefs.GetAutoLoginTelOrPwd(true);
        // Uses the last four characters of the stored auto-login value, e.g. "13812345678" gives
        // "客户5678"; Substring throws if the value is shorter than four characters.
        inputFieldNickname.text = "客户" + autoLoginTelOrPwd.Substring(autoLoginTelOrPwd.Length - 4, 4);
        btnSelSex.GetComponentInChildren<Text>().text = "女生";
        BirthdayPicker.iCurSelYear = System.DateTime.Now.Year;
        BirthdayPicker.iCurSelMonth = System.DateTime.Now.Month;
        BirthdayPicker.iCurSelDay = System.DateTime.Now.Day;
        // Both finish handlers are reused to write today's date and the area picker's current
        // choice into the labels that OnClickOkBtn validates and parses.
        OnClickPanelSelBirthdayFinishBtn();
        OnClickPanelSelAreaFinishBtn();

        // If no avatar is set, this ends in a random-avatar request rather than an immediate
        // upload.
        OnClickOkBtn();
    }

    private void OnClickSetAvatarBtn()
    {
        GameObject goBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject goBtmDlgInstance = Instantiate(goBtmDlg, transform);
        goBtmDlgInstance.GetComponent<BtmDlgCtl>().MoveIn("随机生成", "相册", "取消",
                      new Color(0f / 255f, 122f / 255f, 255f / 255f, 1f),
                      new Color(254f / 255f, 44f / 255f, 85f / 255f, 1f),
                      new Color(0f / 255f, 122f / 255f, 255f / 255f, 1f),
                      DlgDef.DLG20,
                      false);
    }

    private void OnClickSelSexBtn()
    {
        GameObject goBtmDlg = Resources.Load("Dialogs/Prefab_BtmDlg", typeof(GameObject)) as GameObject;
        GameObject goBtmDlgInstance = Instantiate(goBtmDlg, transform);
        goBtmDlgInstance.GetComponent<BtmDlgCtl>().MoveIn("男生", "女生", "取消",
                      new Color(0f / 255f, 122f / 255f, 255f / 255f, 1f),
                      new Color(254f / 255f, 44f / 255f, 85f / 255f, 1f),
                      new Color(0f / 255f, 122f / 255f, 255f / 255f, 1f),
                      DlgDef.DLG21,
                      true);
    }

    private void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        // For DLG21, idx 1 is treated as 男生 and idx 2 as 女生, matching the order the labels are
        // passed to MoveIn; other dialogs and the cancel button are ignored here.
        if (dlgNo == DlgDef.DLG21 && idx == 1)
        {
            //选择了男生
            btnSelSex.GetComponentInChildren<Text>().text = "男生";
        }
        else if (dlgNo == DlgDef.DLG21 && idx == 2)
        {
            //选择了女生
            btnSelSex.GetComponentInChildren<Text>().text = "女生";
        }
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
        string birthday = BirthdayPicker.iCurSelYear + "年" + BirthdayPicker.iCurSelMonth +"月" + BirthdayPicker.iCurSelDay +"日";
        btnSelBirthday.GetComponentInChildren<Text>().text = birthday;

        panelSelBirthday.SetActive(false);
    }

    private void OnClickPanelSelAreaFinishBtn()
    {
        // City is indexed by province first, so iCurSelCity must be valid within the selected
        // province's list.
        string area = GlobalArea.Province[AreaPicker.iCurSelProvince] + "-" + GlobalArea.City[AreaPicker.iCurSelProvince][AreaPicker.iCurSelCity];
        btnSelArea.GetComponentInChildren<Text>().text = area;

        panelSelArea.SetActive(false);
    }

    private void OnClickOkBtn()
    {
        //判断昵称、性别、生日、地区、头像等信息是否完整
        string errorMsg = string.Empty;
        // Checks run in order and stop at the first failure; "请选择" is the label a field shows
        // until something has been chosen.
        if (inputFieldNickname.text == string.Empty)
            errorMsg = "要有昵称哦~";
        else if (btnSelSex.GetComponentInChildren<Text>().text == "请选择")
            errorMsg = "要选择性别哦~";
        else if (btnSelBirthday.GetComponentInChildren<Text>().text == "请选择")
            errorMsg = "要选择生日哦~";
        else if (btnSelArea.GetComponentInChildren<Text>().text == "请选择")
            errorMsg = "要选择地区哦~";
        else if (GlobalData.avatarFilePath == string.Empty)
        {
            // The avatar check runs only after every other field passes, so the retry from
            // OnGetRandomAvatarFromPool reaches the upload below.
            bUploadWithoutAvatar = true;
            //没有头像会请求随机头像，等回调返回后再继续上传
            Event.fireIn("GetRandomAvatarFromPool");
            return;
        }

        if (errorMsg != string.Empty)
        {
            GameObject goErrorTips = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;
            GameObject goErrorTipsInstance = Instantiate(goErrorTips, transform);
            goErrorTipsInstance.GetComponent<ErrorTipsCtl>().Show(errorMsg, 0.125f, 1f, 0.25f);
            return;
        }

        // Disabled before sending so repeated presses cannot send the card twice.
        btnOk.enabled = false;
        btnOk.GetComponentInChildren<Text>().text = "正在上传...";

        string nickname = inputFieldNickname.text;

        // Any label containing "女生" maps to Girl; everything else, including the skip default, is
        // decided by that text.
        byte sex = btnSelSex.GetComponentInChildren<Text>().text.Contains("女生") ? (byte)SexType.Girl : (byte)SexType.Boy;

        // Unlike the label's 年月日 form, the server gets dots and no zero padding, e.g. 1995, 3, 7
        // becomes "1995.3.7".
        string birthday = BirthdayPicker.iCurSelYear + "." + BirthdayPicker.iCurSelMonth + "." + BirthdayPicker.iCurSelDay;

        // The area is sent as the label text, in the "Province-City" form built by
        // OnClickPanelSelAreaFinishBtn.
        string area = btnSelArea.GetComponentInChildren<Text>().text;

        string sign = inputFieldSign.text;

        //请求填写名片
        Event.fireIn("SetNameCard", nickname, sex, birthday, area, sign);
    }

    /// <summary>
    /// Server reply to SetNameCard: stores the card, syncs the server time, then loads the scene at
    /// build index 1.
    /// </summary>
    public void OnSetNameCard(NAME_CARD nameCard, uint iServerTime)
    {
        GlobalData.nameCard = nameCard;

        GlobalTools.InitServerTime(iServerTime);

        SceneManager.LoadScene(1);
    }

    public void OnGetRandomAvatarFromPool(string avatar)
    {
        // An empty avatar leaves the flag set and does not resubmit, so the user must press OK
        // again.
        if (bUploadWithoutAvatar && avatar != string.Empty)
        {
            GlobalData.avatarFilePath = avatar;

            OnClickOkBtn();
        }
    }

    private void PreparePanel()
    {
        
    }

    private void ResetPanel()
    {
        // Clears the pending-avatar flag so a later visit does not treat a stray avatar reply as
        // its own request.
        bUploadWithoutAvatar = false;
    }
}
