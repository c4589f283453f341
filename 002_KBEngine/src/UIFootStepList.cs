using System.Collections;
using System.Collections.Generic;
using KBEngine;
using NIMAudio;
using NIM.Nos;
using UnityEngine;
using UnityEngine.UI;

public class UIFootStepList : MonoBehaviour
{
    /// <summary>
    /// True between a PlayAudio call and its end or stop callback; it decides whether a click must
    /// stop the audio first.
    /// </summary>
    private bool bPlaying = false;

    /// <summary>
    /// Action deferred until the stop callback confirms playback ended: show the next entry, stay
    /// idle, or close the panel. RePlay also makes the end callback restart the clip, so the clip
    /// loops.
    /// </summary>
    private enum OperTypeAfterStopPlay
    {
        None,
        PlayNext,
        RePlay,
        ClosePanel
    }
    private OperTypeAfterStopPlay eType = OperTypeAfterStopPlay.None;

    private STEP_ITEM_LIST listSteps = new STEP_ITEM_LIST();

    /// <summary>
    /// Index of the entry on screen; it moves downward through the list.
    /// </summary>
    private int iCurIdx = -1;

    private string sCurVoiceFilePath = string.Empty;

    private byte iLoadingStep = 0;  // 记录进度, 必须在头像和音频下载完毕做才允许点击【下一条】按钮

    public Button btnClosePanel;
    public Button btnBG;

    public RawImage rawImageAvatar;
    public Text txtNickname;
    public GameObject prefabSexAndAge;
    public Text txtContent;
    public Text txtTime;

    public Button btnShowNext;

    void OnEnable()
    {
        btnClosePanel.onClick.AddListener(OnClickClosePanelBtn);
        btnBG.onClick.AddListener(OnClickBGBtn);
        btnShowNext.onClick.AddListener(OnClickShowNextBtn);

        AudioAPI.RegPlayEndCb(EndPlayCallback);
        AudioAPI.RegStopPlayCb(StopPlayCallback);

        PreparePanel();
    }

    void OnDisable()
    {
        btnClosePanel.onClick.RemoveListener(OnClickClosePanelBtn);
        btnBG.onClick.RemoveListener(OnClickBGBtn);
        btnShowNext.onClick.RemoveListener(OnClickShowNextBtn);

        AudioAPI.RegPlayEndCb(null);
        AudioAPI.RegStopPlayCb(null);

        ResetPanel();
    }

    private void OnClickClosePanelBtn()
    {
        if (bPlaying)
        {
            eType = OperTypeAfterStopPlay.ClosePanel;
            AudioAPI.StopPlayAudio();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void OnClickBGBtn()
    {
        if (bPlaying)
        {
            eType = OperTypeAfterStopPlay.None;
            AudioAPI.StopPlayAudio();
        }
        else
        {
            bPlaying = true;
            eType = OperTypeAfterStopPlay.RePlay;
            AudioAPI.PlayAudio(sCurVoiceFilePath, NIMAudioType.kNIMAudioAAC);
        }
    }

    private void OnClickShowNextBtn()
    {
        // The next button stays disabled until both the new voice and the new avatar have loaded.
        iLoadingStep = 0;
        EnableNextStepBtn(false);

        if (bPlaying)
        {
            // While audio plays, the next entry is shown only once the stop callback arrives, so
            // the old clip stops before the new one starts.
            eType = OperTypeAfterStopPlay.PlayNext;
            AudioAPI.StopPlayAudio();
        }
        else
        {
            ShowNextStep();
        }
    }

    public void EndPlayCallback(int resCode, string filepath)
    {
        // Only result code 200 is acted on; any other code leaves bPlaying as it was.
        if (resCode == 200)
        {
            // Audio callbacks can arrive off the main thread, so fields and Unity objects are
            // touched only inside the queued action.
            Loom.QueueOnMainThread(() =>
            {
                bPlaying = false;

                // A natural end with RePlay set starts the same file again, looping the clip until
                // the user stops it.
                if (eType == OperTypeAfterStopPlay.RePlay)
                {
                    if (sCurVoiceFilePath != string.Empty)
                    {
                        bPlaying = true;
                        AudioAPI.PlayAudio(sCurVoiceFilePath, NIMAudioType.kNIMAudioAAC);
                    }
                }
            });
        }
    }

    public void StopPlayCallback(int resCode, string filepath)
    {
        if (resCode == 200)
        {
            Loom.QueueOnMainThread(() =>
            {
                bPlaying = false;

                switch (eType)
                {
                    case OperTypeAfterStopPlay.PlayNext:
                        {
                            ShowNextStep();
                        }
                        break;
                    case OperTypeAfterStopPlay.RePlay:
                        break;
                    case OperTypeAfterStopPlay.ClosePanel:
                        {
                            gameObject.SetActive(false);
                        }
                        break;
                    default:
                        break;
                }
            });
        }
    }

    /// <summary>
    /// Runs for every download result. On 200 it stores the path and starts looping playback.
    /// Success or not, it counts as one of the two loads.
    /// </summary>
    private void OnDownloadCompleted(int rescode, string filePath, string callId, string resId)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (rescode == 200)
            {
                sCurVoiceFilePath = filePath;

                bPlaying = true;
                eType = OperTypeAfterStopPlay.RePlay;
                AudioAPI.PlayAudio(filePath, NIMAudioType.kNIMAudioAAC);
            }

            ++iLoadingStep;

            if (iLoadingStep == 2)
            {
                EnableNextStepBtn(true);
            }
        });
    }

    public void SetData(STEP_ITEM_LIST listSteps)
    {
        this.listSteps = listSteps;
        // Starting at Count makes the first ShowNextStep land on the last item. With 3 items the
        // order shown is 2, 1, 0, then 2 again.
        iCurIdx = listSteps.Count;
        ShowNextStep();
    }

    private void PreparePanel()
    {
        bPlaying = false;

        iCurIdx = -1;

        eType = OperTypeAfterStopPlay.None;
        iLoadingStep = 0;
        EnableNextStepBtn(true);
    }

    private void ResetPanel()
    {
        sCurVoiceFilePath = string.Empty;
    }

    private void ShowNextStep()
    {
        // Steps backwards and wraps from 0 to Count - 1; indexing the list needs at least one
        // item.
        --iCurIdx;

        if (iCurIdx < 0)
        {
            iCurIdx = listSteps.Count - 1;
        }

        STEP_ITEM stepItem = listSteps[iCurIdx];

        // The background frame sprite is chosen by the sprite's level, the same Resources lookup
        // UIGenOrder uses for its border.
        btnBG.GetComponent<Image>().sprite = Resources.Load("FootStep/FootStep" + GlobalData.spriteData.spriteLevel.ToString(), typeof(Sprite)) as Sprite;

        // The voice download and the avatar load run in parallel, and each completion increments
        // iLoadingStep.
        NosAPI.Download(stepItem.voiceUrl, OnDownloadCompleted, null, null);   // 语音
        StartCoroutine(LoadImgByUrl(GlobalData.spriteData.avatar, rawImageAvatar)); // 头像

        txtNickname.text = GlobalData.spriteData.nickname;
        // Age is computed from the entry's birthday by GlobalTools.GetAgeByBirthDate.
        prefabSexAndAge.GetComponent<SexAndAgeCtl>().InitData(stepItem.sex, GlobalTools.GetAgeByBirthDate(stepItem.birthday).ToString());
        txtContent.text = stepItem.content;
        txtTime.text = GlobalTools.ConvertStringToDateTime(stepItem.time.ToString());
    }

    /// <summary>
    /// Disabling also sets the button image's alpha to 0.5 so the state is visible.
    /// </summary>
    private void EnableNextStepBtn(bool bEnable)
    {
        if (bEnable)
        {
            btnShowNext.enabled = true;
            btnShowNext.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            btnShowNext.enabled = false;
            btnShowNext.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        }
    }

    IEnumerator LoadImgByUrl(string sUrl, RawImage rawImg)
    {
        WWW www = new WWW(sUrl);

        yield return www;

        // Assigns the downloaded texture and releases the WWW object, then counts this as the
        // avatar half of the two loads.
        rawImg.texture = www.texture;
        www.Dispose();

        ++iLoadingStep;

        if (iLoadingStep == 2)
        {
            EnableNextStepBtn(true);
        }
    }
}
