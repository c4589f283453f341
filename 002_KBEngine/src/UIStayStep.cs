/*
 * Runs the panel for leaving a footstep. The user holds the record button to capture a voice clip
 * of up to 120 seconds, can play it back, re-record or cancel, and publishes it with text.
 * Publishing uploads the file and fires AddOneFootStep with the returned URL. Capture and playback
 * results come back through AudioAPI callbacks registered in OnEnable and queued to the main
 * thread. Each stop request first sets eType, so StopPlayCallback knows whether to refresh the
 * buttons, delete the file, or also close the panel. On disable the callbacks are cleared and
 * handed back to the UIJin panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using KBEngine;
using NIM.Nos;
using System.IO;
using NIMAudio;

public class UIStayStep : MonoBehaviour
{
    /// <summary>
    /// Set before each stop request and read by StopPlayCallback.
    /// </summary>
    enum OperTypeAfterStopPlay
    {
        RefreshBtns = 0,           // 刷新按钮
        DeleteVoiceFile = 1,       // 删除录音文件
        DelFileAndClosePanel = 2   // 删除文件并关闭留下脚印面板
    };
    // 成员变量
    public GameObject panelJin;
    public Image imgBoarder;
    public Button btnCancel;
    public Button btnPublish;
    public InputField inputFieldContent;
    public Button btnRecord;
    public Button btnReRecord;
    public Button btnPlay;
    public Button btnStop;
    public GameObject imgRecording;
    private bool bPlaying = false;
    private OperTypeAfterStopPlay eType = OperTypeAfterStopPlay.RefreshBtns;
    //
    // int 倒计时读秒
    private int ResidueTime = 120;                  // 剩余录音时长
    /// <summary>
    /// Path of the current recording; an empty value means there is none, which blocks publishing.
    /// </summary>
    private string sFilePath = string.Empty;

    ///////////////////////////////////////////////////////////////////
    // 生命周期
    private void Awake()
    {

        // Pressing the record button starts capture and releasing it stops capture; the results
        // arrive in the capture callbacks.
        GlobalTools.AddTriggersListener(btnRecord.gameObject, EventTriggerType.PointerDown,OnStartCaptureAudio);
        GlobalTools.AddTriggersListener(btnRecord.gameObject, EventTriggerType.PointerUp, OnStopCaptureAudio);
    }
    //
    private void OnEnable()
    {
        RegNIMAudioCBs();
        btnCancel.onClick.AddListener(OnClickCancelBtn);
        btnPublish.onClick.AddListener(OnClickPublishBtn);
        btnReRecord.onClick.AddListener(OnClickReRecordBtn);
        btnPlay.onClick.AddListener(OnClickPlayBtn);
        btnStop.onClick.AddListener(OnClickStopBtn);

        // Lets the dialog shown for capture result 104 open the device settings.
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;

        PreparePanel();
    }
    //
    private void OnDisable()
    {
        DeRegNIMAudioCBs();
        btnCancel.onClick.RemoveListener(OnClickCancelBtn);
        btnPublish.onClick.RemoveListener(OnClickPublishBtn);
        btnReRecord.onClick.RemoveListener(OnClickReRecordBtn);
        btnPlay.onClick.RemoveListener(OnClickPlayBtn);
        btnStop.onClick.RemoveListener(OnClickStopBtn);

        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;

        ResetPanel();
    }
    // 自定义接口
    private void OnClickCancelBtn()
    {
        if(bPlaying)        // 正在播放录音
        {
            // Deleting the file and closing the panel wait for StopPlayCallback.
            eType = OperTypeAfterStopPlay.DelFileAndClosePanel;
            AudioAPI.StopPlayAudio();
        }
        else                // 没有播放录音
        {
            DeleteVoiceFile();
            this.gameObject.SetActive(false);
        }
    }
    //
    private void OnClickPublishBtn()
    {
        string tips_text = string.Empty;
        // Text is checked first, so when both text and recording are missing only the text tip is
        // shown.
        if (inputFieldContent.text.Trim() == string.Empty)
        {
            tips_text = "优雅的文字与动听的声音更般配哦~";
        }
        else if (sFilePath == string.Empty)
        {
            tips_text = "动听的声音与优雅的文字更般配哦~";
        }

        if (tips_text != string.Empty)
        {
            GameObject preMdlDlg = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject mdlDlg = GameObject.Instantiate(preMdlDlg, this.transform);
            mdlDlg.GetComponent<ErrorTipsCtl>().Show(tips_text, 0.125f, 1.0f, 0.25f);
            return;
        }

        // 发布中，禁用发布按钮
        btnPublish.GetComponentInChildren<Text>().text = "发布中";
        // Stays disabled until FileUploadCallback reports; a failed upload restores the button.
        btnPublish.enabled = false;
        // 上传音频文件以获取URL
		NosAPI.Upload2(sFilePath, "Avatar", FileUploadCallback, null, null);
    }
    //
    private void OnClickReRecordBtn()
    {
        if(bPlaying)
        {
            eType = OperTypeAfterStopPlay.DeleteVoiceFile;
            AudioAPI.StopPlayAudio();
        }
        else
        {
            DeleteVoiceFile();
        }
        // The buttons return to the record state at once, even when StopPlayCallback deletes the
        // file later.
        btnStop.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(false);
        btnReRecord.gameObject.SetActive(false);
        btnRecord.gameObject.SetActive(true);
    }
    //
    private void OnClickPlayBtn()
    {
        btnPlay.gameObject.SetActive(false);
        btnStop.gameObject.SetActive(true);
        //
        bPlaying = true;
        // bPlaying is set before the call, so cancel, re-record and publish know that a stop must
        // be requested first.
        AudioAPI.PlayAudio(sFilePath, NIMAudioType.kNIMAudioAAC);
    }
    //
    private void OnClickStopBtn()
    {
        // RefreshBtns makes the stop callback swap the stop button back to play.
        eType = OperTypeAfterStopPlay.RefreshBtns;
        AudioAPI.StopPlayAudio();
    }
    //
    private void OnStartCaptureAudio(BaseEventData arg0)
    {
        AudioAPI.StartCapture(0, 100, 0, string.Empty);
    }
    //
    private void OnStopCaptureAudio(BaseEventData arg0)
    {
        AudioAPI.StopCapture();
    }
    //
    private void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        // Only dialog DLG43, the one opened from StartCaptureCallback, leads to the settings.
        if (dlgNo == DlgDef.DLG43)
        {
            NativeCamera.OpenSettings();
        }
    }
    // 开始录制音频并倒计时，结束录制音频并倒计时停止，停止播放音频并倒计时停止
    public void StartCaptureCallback(int rescode)
    {
        Loom.QueueOnMainThread(() =>
        {
            // On 200 the countdown starts at once and repeats every second until
            // StopCaptureCallback or ResetPanel cancels it.
            if(rescode == 200)
            {
                EnableCancelAndPublish(false);
                //
                imgRecording.SetActive(true);
                //
                InvokeRepeating("DoCountDown", 0f, 1f);
            }
            else if(rescode == 104)
            {
                // Result 104 shows a two-button dialog numbered DLG43, whose right button opens
                // the settings through OnClickMdlDlg2BtnRight.
                GameObject preMdlDlg = Resources.Load("Dialogs/Prefab_MdlDlg2") as GameObject;
                GameObject mdlDlg = Instantiate(preMdlDlg, transform);
                mdlDlg.GetComponent<MdlDlg2Ctl>().Show("与灵", "请在手机设置中打开与灵录音权限~", "取消", "打开设置", DlgDef.DLG43, true);
            }
            else
            {
                GameObject preMdlDlg = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
                GameObject mdlDlg = GameObject.Instantiate(preMdlDlg, this.transform);
                mdlDlg.GetComponent<ErrorTipsCtl>().Show("录制失败", 0.125f, 1.0f, 0.25f);
            }
        });
    }
    //
    public void StopCaptureCallback(int rescode, string file_path, string file_ext, int file_size,int audio_duration)
    {
        // Runs for any result code: the path is stored, the countdown stopped and the timer reset
        // before the length check.
        Loom.QueueOnMainThread(() =>
        {
            EnableCancelAndPublish(true);
            sFilePath = file_path;
            //
            imgRecording.SetActive(false);
            CancelInvoke();
            //
            ResidueTime = 120;
            //
            if(audio_duration < 1000)
            {
                // A clip with audio_duration below 1000 is deleted at once, which also clears
                // sFilePath, so the record button stays shown.
                DeleteVoiceFile();
                //
                GameObject preMdlDlg = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
                GameObject mdlDlg = GameObject.Instantiate(preMdlDlg, this.transform);
                mdlDlg.GetComponent<ErrorTipsCtl>().Show("录音时长不能少于1秒", 0.125f, 1.0f, 0.25f);
            }
            else
            {
                btnRecord.gameObject.SetActive(false);
                btnReRecord.gameObject.SetActive(true);
                btnPlay.gameObject.SetActive(true);
            }
        });
    }
    //
    public void EndPlayCallback(int resCode, string filepath)
    {
        // When playback ends on its own, the stop button is swapped back to play.
        if(resCode == 200)
        {
            Loom.QueueOnMainThread(()=>
            {
                bPlaying = false;
                btnStop.gameObject.SetActive(false);
                btnPlay.gameObject.SetActive(true);
            });
        }
    }
    // 音频停止回调函数
    public void StopPlayCallback(int resCode, string filepath)
    {
        if(resCode == 200)
        {
            //
            Loom.QueueOnMainThread(()=>{
                bPlaying = false;
                //
                switch (eType)
                {
                case OperTypeAfterStopPlay.RefreshBtns:
                {
                    btnStop.gameObject.SetActive(false);
                    btnPlay.gameObject.SetActive(true);
                }
                break;
                case OperTypeAfterStopPlay.DeleteVoiceFile:
                {
                    // Re-record has already reset the buttons, so only the file is removed here.
                    DeleteVoiceFile();
                }
                break;
                case OperTypeAfterStopPlay.DelFileAndClosePanel:
                {
                    DeleteVoiceFile();
                    //
                    this.gameObject.SetActive(false);
                }
                break;
                }
            });
        }
    }
    // 录音上传回调函数
    private void FileUploadCallback(int rescode,string sVoiceUrl)
    {
        if (rescode != 200)
        {
            Loom.QueueOnMainThread(()=>
            {
                btnPublish.GetComponentInChildren<Text>().text = "发布";
                btnPublish.enabled = true;
            });
            return;
        }

        Loom.QueueOnMainThread(()=>
        {
            // The text and the uploaded URL go to the server event; the local file is then
            // deleted, after stopping playback first if needed.
            KBEngine.Event.fireIn("AddOneFootStep", inputFieldContent.text, sVoiceUrl);
            // 如果正在播放上传成功的录音 则先停止播放 后退出页面
            if (bPlaying)
            {
                eType = OperTypeAfterStopPlay.DelFileAndClosePanel;
                AudioAPI.StopPlayAudio();
            }
            else
            {
                // 否则直接退出页面
                DeleteVoiceFile();
                //
                this.gameObject.SetActive(false);
            }

            GameObject preMdlDlg = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            // Parented to the panel's parent so the tip stays visible after this panel is
            // deactivated.
            GameObject mdlDlg = GameObject.Instantiate(preMdlDlg, this.transform.parent);
            mdlDlg.GetComponent<ErrorTipsCtl>().Show("发布成功~", 0.125f, 1.0f, 0.25f);
        });
    }
    //////////////////////////////////// private ///////////////////////////////////////
    private void PreparePanel()
    {
        bPlaying = false;
        // The border sprite follows the user's own spriteLevel from GlobalData.
        imgBoarder.sprite = Resources.Load("FootStep/FootStep" + GlobalData.nameCard.spriteLevel, typeof(Sprite)) as Sprite;

        ResidueTime = 120;
        inputFieldContent.text = string.Empty;
        //
        btnStop.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(false);
        btnReRecord.gameObject.SetActive(false);
        //
        btnRecord.gameObject.SetActive(true);
        //
        btnPublish.GetComponentInChildren<Text>().text = "发布";
        btnPublish.enabled = true;
    }
    //
    private void ResetPanel()
    {
        // Stops the countdown if the panel closes while recording.
        CancelInvoke();
    }
    private void RegNIMAudioCBs()
    {
        AudioAPI.RegStartCaptureCb(StartCaptureCallback);
        AudioAPI.RegStopCaptureCb(StopCaptureCallback);
        AudioAPI.RegPlayEndCb(EndPlayCallback);
        AudioAPI.RegStopPlayCb(StopPlayCallback);
    }
    //
    private void DeRegNIMAudioCBs()
    {
        AudioAPI.RegStartCaptureCb(null);
        AudioAPI.RegStopCaptureCb(null);
        AudioAPI.RegPlayEndCb(null);
        AudioAPI.RegStopPlayCb(null);

        // Hands the audio callbacks back to UIJin, whose handlers were registered before this
        // panel opened.
        panelJin.GetComponent<UIJin>().RegNIMAudioCBs();
    }
    //
    private void DoCountDown()
    {

        // The time is shown before it is decremented, so the first tick shows 02:00 and the last
        // shows 00:01.
        imgRecording.GetComponentInChildren<Text>().text = "正在录制  " + GetResidueTimeString();
        ResidueTime--;
        //
        if (ResidueTime == 0)
        {
            // Reaching 0 stops capture in the same way as releasing the button.
            AudioAPI.StopCapture();
        }
    }
    // 获得录音剩余时长字符串
    private string GetResidueTimeString()
    {
        // 倒计时时长换算
        int minutes = ResidueTime / 60;
        // Example: 65 gives 1 minute and 5 seconds, built as "0" + "1:" + "05" = "01:05";
        // ResidueTime never exceeds 120, so the minutes stay one digit.
        int seconds = ResidueTime % 60;
        string str = "0";
        //
        str += minutes + ":";
        if (seconds < 10)
            str += "0" + seconds;
        else
            str += seconds;

        return str;
    }
    private void DeleteVoiceFile()
    {
        // The path is cleared even when the file no longer exists.
        if (sFilePath != string.Empty)
        {
            if (File.Exists(sFilePath))
                File.Delete(sFilePath);
        }
        sFilePath = string.Empty;
    }
    // 发布或者取消按钮禁用和启用
    private void EnableCancelAndPublish(bool bEnable)
    {
        // Both are turned off while recording, so the user cannot leave or publish during capture.
        btnCancel.enabled = bEnable;
        btnPublish.enabled = bEnable;
    }
}
