/*
 * Plays a downloaded AAC voice clip through the NIM audio API when its button is clicked. The red
 * dot is hidden on every click, even when nothing is downloaded.
 */
using UnityEngine;
using UnityEngine.UI;
using NIMAudio;

public class VoiceItemCtl : MonoBehaviour
{
    public Button btnPlay;
    public GameObject goRedDot;
    public string sLocalPath;//通过本地路径来判断是否已经下载过该音频了

    

    void OnEnable()
    {
        btnPlay.onClick.AddListener(OnClickPlayAudioBtn);
    }

    void OnDisable()
    {
        btnPlay.onClick.RemoveListener(OnClickPlayAudioBtn);
    }

    private void OnClickPlayAudioBtn()
    {
        goRedDot.SetActive(false);
        if(sLocalPath != string.Empty)
        {
            AudioAPI.StopPlayAudio();
            // Any playing audio is stopped first, and this clip starts 0.4 s later through Invoke.
            Invoke("PlayCurVoice", 0.4f);
        }
    }

    private void PlayCurVoice()
    {
        AudioAPI.PlayAudio(sLocalPath, NIMAudioType.kNIMAudioAAC);
    }
}
