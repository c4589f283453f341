/*
 * Drives the footstep viewer panel. It pages footstep records from the server through KBEngine
 * events, keeps them in a local list and shows one at a time with avatar, text and a looping voice
 * clip. It also opens the stay-step or home-page panels. Records arrive in OnGetFootSteps and are
 * inserted at the front of listLocalFootSteps; ShowStep takes them from the end and requests more
 * when five or fewer remain. Audio stop and end callbacks are queued to the main thread and act on
 * eType, which each stop request sets first. The next button stays disabled until both the avatar
 * image and the voice download have reported back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NIM.Nos;
using NIMAudio;
/// <summary>
/// UI预制件  名字UIJin 避免Ui冲突
/// </summary>
public class UIJin : MonoBehaviour
{
    // 成员变量
    public GameObject panelJinLoading;
    public GameObject panelStayStep;
    public GameObject panelHomePage;
    //
    public Button btnStayStep;
    public Button btnBG;
    public RawImage rawImageAvatar;
    public Text txtNickname;
    public GameObject prefabSexAndAge;
    public Text txtContent;
    public Text txtTime;
    public Button btnNext;
    public Button btnViewHomePage;
    //
    private STEP_ITEM_LIST listLocalFootSteps = new STEP_ITEM_LIST();
    /// <summary>
    /// Paging offset sent with each GetFootSteps request; it grows by 20 for each full page and
    /// returns to 0 when a page is short or empty.
    /// </summary>
    private UInt16 usBackCountIdx = 0;
    /// <summary>
    /// Time of listLocalFootSteps[0] after the last merge; pages after the first keep only records
    /// with a smaller time.
    /// </summary>
    private UInt32 iEarlyTimeStamp = 0;
    /// <summary>
    /// True while a GetFootSteps request is outstanding, so ShowStep does not send a second one.
    /// </summary>
    private bool bReqing = false;
    private bool bPlaying = false;
    /// <summary>
    /// Counts the avatar load and the voice download for the current footstep; the next button is
    /// enabled again when the count reaches 2.
    /// </summary>
    private byte iLoadingStep = 0;
    // 用于点击查看主页使用
    private UInt64 lCurShownDBID = 0;
    private byte iCurSpriteLevel = 0;
    /// <summary>
    /// Path of the last downloaded voice file; it is replayed on a background click, after each
    /// natural end, and when the panel is enabled again.
    /// </summary>
    private string curPlayPath = string.Empty;
    //
    enum OperTypeAfterStopPlay
    {
        None = 0,           // 无后续操作
        PlayNext = 1,       // 播放下一条脚印
        RePlay = 2,         // 重播当前脚印声音
        OpenStayStepPanel   // 打开留脚印面板
    };
    /// <summary>
    /// Read by StopPlayCallback and EndPlayCallback to decide what follows a stop or the end of
    /// playback, so it must be set before AudioAPI.StopPlayAudio is called.
    /// </summary>
    private OperTypeAfterStopPlay eType = OperTypeAfterStopPlay.None;
    /// <summary>
    /// When true, the next non-empty OnGetFootSteps reply shows its first record straight away;
    /// ShowStep sets it again when the list runs dry.
    /// </summary>
    private bool bFirstEnable = true;
    // 生命周期
    private void Start()
    {
        panelJinLoading.SetActive(true);
    }
    //
    private void OnEnable()
    {
        KBEngine.Event.registerOut("OnGetFootSteps", this, "OnGetFootSteps");
        KBEngine.Event.registerOut("OnSearchSomeOneSuccess", this, "OnSearchSomeOneSuccess");
        KBEngine.Event.registerOut("OnSearchSomeOneFailed", this, "OnSearchSomeOneFailed");
        //
        btnStayStep.onClick.AddListener(OnClickStayStepBtn);
        btnNext.onClick.AddListener(OnClickNextBtn);
        btnBG.onClick.AddListener(OnClickBGBtn);
        btnViewHomePage.onClick.AddListener(OnClickViewHomePageBtn);
        //
        PreparePanel();
    }
    //
    private void OnDisable()
    {
        // Removes this object's KBEngine event registrations, matching the three registerOut calls
        // in OnEnable.
        KBEngine.Event.deregisterOut(this);
        //
        btnStayStep.onClick.RemoveListener(OnClickStayStepBtn);
        btnNext.onClick.RemoveListener(OnClickNextBtn);
        btnBG.onClick.RemoveListener(OnClickBGBtn);
        btnViewHomePage.onClick.RemoveListener(OnClickViewHomePageBtn);
        //
        ResetPanel();
    }

    // 自定义接口
    private void OnClickStayStepBtn()
    {
        // While audio is playing, the panel opens only from StopPlayCallback, after playback has
        // stopped.
        if(bPlaying)
        {
            eType = OperTypeAfterStopPlay.OpenStayStepPanel;
            AudioAPI.StopPlayAudio();
        }
        else
        {
            panelStayStep.SetActive(true);
        }
    }
    private void OnClickNextBtn()
    {
        // Reset before loading the next footstep so the avatar and voice completions count from
        // zero again.
        iLoadingStep = 0;
        EnableNextStepBtn(false);
        //
        if(bPlaying)
        {
            eType = OperTypeAfterStopPlay.PlayNext;
            AudioAPI.StopPlayAudio();
        }
        else
        {
            ShowStep();
        }
    }
    private void OnClickBGBtn()
    {
        if(bPlaying)
        {
            // None makes the stop callback do nothing, so clicking the background while playing
            // only silences the clip; clicking while idle replays it in a loop.
            eType = OperTypeAfterStopPlay.None;
            AudioAPI.StopPlayAudio();
        }
        else
        {
            if(curPlayPath != string.Empty)
            {
                bPlaying = true;
                eType = OperTypeAfterStopPlay.RePlay;
                //
                AudioAPI.PlayAudio(curPlayPath, NIMAudioType.kNIMAudioAAC);

            }
        }
    }
    private void OnClickViewHomePageBtn()
    {
         // 0 means no footstep has been shown yet.
         if(lCurShownDBID != 0)
         {
             // The search result arrives in OnSearchSomeOneSuccess or OnSearchSomeOneFailed.
             KBEngine.Event.fireIn("SearchSomeOneByDBID", lCurShownDBID);
             panelHomePage.SetActive(true);
             panelHomePage.GetComponent<UIHomePage>().RefreshBufferLineColor(iCurSpriteLevel);
         }
    }
    public void OnGetFootSteps(STEP_ITEM_LIST lstFootStep)
    {
        //
        bReqing = false;
        //
        if (lstFootStep.Count == 0)
        {
            // An empty reply at offset 0 means there are no records at all; at a later offset it
            // only ends the paging and returns the offset to 0.
            if(usBackCountIdx == 0)
            {
                //没有记录可读
                panelJinLoading.SetActive(false);
                GameObject preMdlDlg = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
                GameObject mdlDlg = GameObject.Instantiate(preMdlDlg, this.transform);
                mdlDlg.GetComponent<ErrorTipsCtl>().Show("嘻嘻，你发现了一个彩蛋~", 0.125f, 1.0f, 0.25f);
            }
            else
            {
                // 读取的场合出现原数据被删除的情况 “作者从树洞消失~”
                usBackCountIdx = 0;
            }
        }
        else
        {
            // 往listLocalFootSteps塞读出来的数据，注意顺序
            bool bNeedReq = true;
            // Iterating backwards while inserting at 0 keeps the reply's own order at the front of
            // the list.
            if(usBackCountIdx == 0)
            {
                // 第1次（返回数据一定不是时间升序的，包括0时间戳的，时间降序排序的）
                for (int i = lstFootStep.Count - 1; i >= 0; i--)
                {
                    listLocalFootSteps.Insert(0, lstFootStep[i]);
                }
            }
            else
            {
                // 第2次及以后（返回数据可能是时间升序的，也可能是时间降序排序的）
                bNeedReq = false;
                // Later pages may overlap records already held, so only those older than
                // iEarlyTimeStamp are kept, and bNeedReq records whether any were.
                for (int i = lstFootStep.Count - 1; i >= 0; i--)
                {
                    if(lstFootStep[i].time < iEarlyTimeStamp)
                    {
                        listLocalFootSteps.Insert(0, lstFootStep[i]);
                        bNeedReq = true;    // 读到了比iEarlyTimeStamp更早的数据
                    }
                }
            }
            //
            if(listLocalFootSteps.Count > 0)
            {
                // Example: if the front of the list now holds time 1000, the next page keeps only
                // records with a time below 1000.
                iEarlyTimeStamp = listLocalFootSteps[0].time;
            }
            //
            if (lstFootStep.Count < 20)
            {
                //没有更早的数据了~
                usBackCountIdx = 0;
            }
            else
            {
                // 记录读取得次数，反向读取读取
                usBackCountIdx += 20;
            }
            // 没有读到更早的数据，则继续请求
            if(!bNeedReq)
            {
                // Reached only when a later page added nothing older, so the next page is fetched
                // at once. The offset was already moved above: a full page of 20 at offset 20
                // moves it to 40, while a page of fewer than 20 resets it to 0.
                bReqing = true;
                KBEngine.Event.fireIn("GetFootSteps", usBackCountIdx);
            }
            //
            if(bFirstEnable)
            {
                // Cleared before OnClickNextBtn so that later replies do not jump to a new
                // footstep.
                bFirstEnable = false;
                // 开始显示第一条数据
                OnClickNextBtn();
            }
        }
    }
    // OnSearchSomeOneSuccess
    // Argument 1: NAME_CARD	nameCard
    // Argument 2: STEP_ITEM_LIST	lFootstep
    // Argument 3: ALBUM_ITEM_LIST	lAlbum
    // Argument 4: SPRITE_COMMENT_LIST	lComment
    public void OnSearchSomeOneSuccess(NAME_CARD nameCard, STEP_ITEM_LIST lFootstep, ALBUM_ITEM_LIST lAlbum, SPRITE_COMMENT_LIST lComment)
    {
        // Hiding this panel runs OnDisable, which stops audio and drops the event registrations.
        this.gameObject.SetActive(false);
        panelHomePage.GetComponent<UIHomePage>().bOpenJinWhileClose = true;
        panelHomePage.GetComponent<UIHomePage>().RefreshPanel(nameCard, lFootstep, lAlbum, lComment);
    }
    //
    public void OnSearchSomeOneFailed()
    {
        // After 0.5 s, ShowResetMyDataEffect closes the home page opened in OnClickViewHomePageBtn
        // and shows a tip.
        Invoke("ShowResetMyDataEffect", 0.5f);
    }
    // 关于播放音频的回掉
    public void EndPlayCallback(int resCode, string filepath)
    {
        // Results other than 200 are ignored, and bPlaying keeps its value.
        if(resCode != 200)
        {
            return;
        }
        // As in every AudioAPI and NosAPI callback here, the work runs inside an action passed to
        // Loom.QueueOnMainThread.
        Loom.QueueOnMainThread(() =>
        {
            // 播放完成后，
            bPlaying = false;
            // With RePlay set, a clip that ends on its own starts again, so the voice loops until
            // a stop request changes eType.
            if(eType == OperTypeAfterStopPlay.RePlay)
            {
                if(curPlayPath != string.Empty)
                {
                    bPlaying = true;
                    //
                    AudioAPI.PlayAudio(curPlayPath, NIMAudioType.kNIMAudioAAC);
                }
            }
        });
    }
    // 播放停止回调函数
    public void StopPlayCallback(int resCode, string filepath)
    {
        if(resCode != 200)
        {
            return;
        }
        Loom.QueueOnMainThread(() =>
        {
            bPlaying = false;
            //
            switch (eType)
            {
                // PlayNext finishes a next-button click that was deferred while audio played;
                // RePlay and None leave the audio stopped.
                case OperTypeAfterStopPlay.PlayNext:
                {
                    ShowStep();
                }
                break;
                case OperTypeAfterStopPlay.None:
                break;
                case OperTypeAfterStopPlay.OpenStayStepPanel:
                {
                    panelStayStep.SetActive(true);
                }
                break;
                case OperTypeAfterStopPlay.RePlay:
                break;
            }
        });
    }
    // 语音下载回掉函数
    private void OnDownloadCompleted(int rescode, string filePath, string callId, string resId)
    {
        // A failed download still counts toward iLoadingStep, so the next button is not left
        // disabled.
        if (rescode != 200)
        {
            // 语音下载失败，不播放，但仍算加载完一项
            Loom.QueueOnMainThread(() =>
            {
                ++iLoadingStep;
                if(iLoadingStep == 2)
                {
                    EnableNextStepBtn(true);
                }
            });
            return;
        }
        Loom.QueueOnMainThread(() =>
        {
            curPlayPath = filePath;
            bPlaying = true;
            // RePlay makes EndPlayCallback restart the clip, which loops it.
            eType = OperTypeAfterStopPlay.RePlay;
            AudioAPI.PlayAudio(filePath, NIMAudioType.kNIMAudioAAC);
            //
            ++iLoadingStep;
            if(iLoadingStep == 2)
            {
                EnableNextStepBtn(true);
            }
        });
    }
    // 把所有音频的回掉收归到Jin的打开的时候
    public void RegNIMAudioCBs()
    {
        // Public because UIStayStep calls it when that panel is disabled, putting these handlers
        // back after it had registered its own.
        AudioAPI.RegPlayEndCb(EndPlayCallback);
        AudioAPI.RegStopPlayCb(StopPlayCallback);
    }
    //
    public void DeRegNIMAudioCBs()
    {
        AudioAPI.RegPlayEndCb(null);
        AudioAPI.RegStopPlayCb(null);
    }
    //////////////////////////////////// private ///////////////////////////////////////
    //
    private void PreparePanel()
    {
        RegNIMAudioCBs();
        // 变量复位
        bPlaying = false;
        bReqing = false;

        // The stay-step button is shown only when GlobalData.nameCard.bSprite equals 1.
        btnStayStep.gameObject.SetActive(GlobalData.nameCard.bSprite == 1);

        EnableNextStepBtn(true);

        // 本地队列没有可显示项目的情况下 应该要等待网络回来 再拿数据显示
        if(bFirstEnable)
        {
            // 在里边做直接显示第一条的事情
            ShowStep();
        }
        //
        if(curPlayPath != string.Empty)
        {
            // On re-enable, the last voice resumes in loop mode, since ResetPanel stopped it when
            // the panel was disabled.
            bPlaying = true;
            eType = OperTypeAfterStopPlay.RePlay;
            //
            AudioAPI.PlayAudio(curPlayPath, NIMAudioType.kNIMAudioAAC);
        }
    }
    //
    private void ResetPanel()
    {
        // Set to None before stopping so the stop callback starts nothing.
        eType = OperTypeAfterStopPlay.None;
        AudioAPI.StopPlayAudio();
        DeRegNIMAudioCBs();
    }
    // 显示脚印 判断脚印的数据是否充足，不足则先缓存数据  -- 本地数据不判断是否在满足播放间隙的时候到达
    private void ShowStep()
    {
        if (listLocalFootSteps.Count > 0)
        {
            // The last element is shown and then removed, so the list is consumed from its end.
            STEP_ITEM stFootStep = listLocalFootSteps[listLocalFootSteps.Count - 1];
            lCurShownDBID = stFootStep.dbID;
            iCurSpriteLevel = stFootStep.spriteLevel;

            // The background sprite is chosen by the record's spriteLevel from the FootStep
            // resources.
            btnBG.GetComponent<Image>().sprite = Resources.Load("FootStep/FootStep" + stFootStep.spriteLevel, typeof(Sprite)) as Sprite;

            // The result arrives in OnDownloadCompleted, which plays the clip and counts one
            // loading step.
            NosAPI.Download(stFootStep.voiceUrl, OnDownloadCompleted, null, null);

            // The coroutine counts the other loading step.
            StartCoroutine(LoadImgByUrl(stFootStep.avatar, rawImageAvatar));

            txtNickname.text = stFootStep.nickname;

            prefabSexAndAge.GetComponent<SexAndAgeCtl>().InitData(stFootStep.sex, GlobalTools.GetAgeByBirthDate(stFootStep.birthday).ToString());
            
            txtContent.text = stFootStep.content;
            txtTime.text = GlobalTools.ConvertStringToDateTime(stFootStep.time.ToString());
            // 删除已显示的这一条
            listLocalFootSteps.RemoveAt(listLocalFootSteps.Count - 1);
            // 检查数据是否充足，不足则请求
            if (listLocalFootSteps.Count <= 5 && bReqing == false)
            {
                // A refill is requested once five or fewer records remain; bReqing blocks a second
                // request while one is pending.
                bReqing = true;
                KBEngine.Event.fireIn("GetFootSteps", usBackCountIdx);
            }
        }
        else  // 如果这里不处理，那么当在脚印costview中快速点击下一步的时候，没有数据会导致list崩溃，所以这里需要处理
        {
            // 数据回来后直接显示第一条
            bFirstEnable = true;
            // With an empty list nothing is shown, and bFirstEnable makes the reply show its first
            // record.
            if (bReqing == false)
            {
                bReqing = true;
                KBEngine.Event.fireIn("GetFootSteps", usBackCountIdx);
            }
        }
    }
    public IEnumerator LoadImgByUrl(string sUrl, RawImage rawImgAvatar)
    {
        WWW www = new WWW(sUrl);
        yield return www;
        // After the request completes, the texture is assigned and one loading step is counted.
        rawImgAvatar.texture = www.texture;
        //
        ++iLoadingStep;
        if(iLoadingStep == 2)
        {
            EnableNextStepBtn(true);
        }
        //
        if (panelJinLoading.activeSelf)
        {
            // The loading panel opened in Start closes after the first avatar has loaded.
            panelJinLoading.SetActive(false);
        }
    }
    private void EnableNextStepBtn(bool bEnable)
    {
        if(bEnable)
        {
            // The stay-step button is switched together with the next button, so neither can be
            // used while a footstep is loading.
            btnNext.enabled = true;
            btnNext.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            btnStayStep.enabled = true;
        }
        else
        {
            btnNext.enabled = false;
            // Half alpha dims the next button while it is disabled.
            btnNext.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            btnStayStep.enabled = false;
        }
    }
    //
    private void ShowResetMyDataEffect()
    {
        panelHomePage.SetActive(false);
        //
        GameObject preMdlDlg = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject mdlDlg = GameObject.Instantiate(preMdlDlg, this.transform);
        mdlDlg.GetComponent<ErrorTipsCtl>().Show("帐号已重置", 0.125f, 1.0f, 0.25f);
    }
}
