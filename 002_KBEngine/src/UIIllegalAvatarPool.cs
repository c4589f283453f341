using System;
using UnityEngine;
using UnityEngine.UI;

using NIM;

/// <summary>
/// Uploads a picked avatar image and adds it to a server-side pool. The select button asks the
/// GenAvatar component to open the album. Upload reads GlobalData.avatarFilePath, sends the file
/// through NosAPI.Upload2, and the callback queues its work on the main thread with Loom. On
/// success the callback fires AddAvatarToPool with the returned value. The server reply
/// OnAddAvatarToPool shows the new pool count and restores the button.
/// </summary>
public class UIIllegalAvatarPool : MonoBehaviour {

    public Text txtCurAvatarCnt;
    public RawImage rawImgAvatar;
    public Button btnSelAvatar;
    public Button btnUploadAvatar;

    /////////////////// Events ///////////////////

    void OnEnable() {
        btnSelAvatar.onClick.AddListener(OnClickSelAvatarBtn);
        btnUploadAvatar.onClick.AddListener(OnClickUploadAvatarBtn);
        KBEngine.Event.registerOut("OnAddAvatarToPool", this, "OnAddAvatarToPool");
    }

    void OnDisable() {
        btnSelAvatar.onClick.RemoveListener(OnClickSelAvatarBtn);
        btnUploadAvatar.onClick.RemoveListener(OnClickUploadAvatarBtn);
        KBEngine.Event.deregisterOut(this);
    }

    private void OnClickSelAvatarBtn() {
        this.GetComponent<GenAvatar>().OpenAlbum();
    }

    private void OnClickUploadAvatarBtn() {
        // An empty path means nothing has been picked, so only a tip is shown.
        if (GlobalData.avatarFilePath != string.Empty) {
            btnUploadAvatar.GetComponentInChildren<Text>().text = "请稍候...";
            // Stays disabled while the upload runs. A failed upload or OnAddAvatarToPool turns it
            // back on.
            btnUploadAvatar.enabled = false;
            NIM.Nos.NosAPI.Upload2(GlobalData.avatarFilePath, "Avatar", FileUploadCallback, null, null);
        } else {
            GameObject prefabTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject instance = Instantiate(prefabTips, this.transform);
            instance.GetComponent<ErrorTipsCtl>().Show("没有选择头像", 0.125f, 1.0f, 0.25f);
        }
    }

    /// <summary>
    /// Receives the pool size after the add. This is also the only place that restores the button
    /// after a successful upload.
    /// </summary>
    public void OnAddAvatarToPool(UInt16 uCurAvatarCnt) {
        txtCurAvatarCnt.text = uCurAvatarCnt.ToString();

        GameObject prefabTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject instance = Instantiate(prefabTips, this.transform);
        instance.GetComponent<ErrorTipsCtl>().Show("成功放入池子", 0.125f, 1.0f, 0.25f);

        btnUploadAvatar.GetComponentInChildren<Text>().text = "补  充";
        btnUploadAvatar.enabled = true;
    }

    /// <summary>
    /// Code code 200 counts as success. All UI and event work is queued through Loom rather than
    /// done in the callback itself. On success the path is cleared, so a later click shows the
    /// "nothing picked" tip until another image is chosen.
    /// </summary>
    private void FileUploadCallback(int rescode, string avatar) {
        if (rescode == 200) {
            Loom.QueueOnMainThread(() => {
                GlobalData.avatarFilePath = string.Empty;
                KBEngine.Event.fireIn("AddAvatarToPool", avatar);
            });
        } else {
            Loom.QueueOnMainThread(() => {
                btnUploadAvatar.GetComponentInChildren<Text>().text = "补  充";
                btnUploadAvatar.enabled = true;
            });
        }
    }
}
