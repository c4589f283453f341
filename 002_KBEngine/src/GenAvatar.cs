/*
 * Fills the avatar image from a random pool avatar, the Android camera plugin, or an iOS base64
 * callback. Each source shows the picture in rawimgAvatar and records its URL or file path in
 * GlobalData.avatarFilePath. Handlers are added in OnEnable and removed in OnDisable, so only an
 * enabled object reacts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenAvatar : MonoBehaviour
{
    public RawImage rawimgAvatar;
    private AndroidJavaObject jo;
    private string savePath;

    private void Awake()
    {
        savePath = Application.persistentDataPath + "/Unity";
        // The plugin instance serves both OpenAlbum and OpenCamera, which pass this object's name
        // and savePath.
        jo = new AndroidJavaClass("com.plugins.cameraplugin.CameraPlugin").CallStatic<AndroidJavaObject>("GetInstance");
    }

    private void OnEnable()
    {
        DlgEvents.OnClickBtmDlgBtns += OnClickBtmDlgBtns;
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
        GlobalTools.GetComponentInChildrenByName<IOSAlbumCamera>("IOSAlbumCamera", transform).CallBack_PickImage_With_Base64 +=
            callback_PickImage_With_Base64;

        //获取随机头像的响应
        KBEngine.Event.registerOut("OnGetRandomAvatarFromPool", this, "OnGetRandomAvatarFromPool");
    }

    private void OnDisable()
    {
        DlgEvents.OnClickBtmDlgBtns -= OnClickBtmDlgBtns;
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
        GlobalTools.GetComponentInChildrenByName<IOSAlbumCamera>("IOSAlbumCamera", transform).CallBack_PickImage_With_Base64 -=
            callback_PickImage_With_Base64;

        // Removes every out-event this object registered, including OnGetRandomAvatarFromPool.
        KBEngine.Event.deregisterOut(this);
    }

    public void OnClickBtmDlgBtns(ushort dlgNo, byte idx)
    {
        // On either dialog, button 1 asks the server for a random avatar, and button 2 opens the
        // album.
        if ((dlgNo == DlgDef.DLG14 || dlgNo == DlgDef.DLG20) && idx == 1)
        {
            //事件系统
            KBEngine.Event.fireIn("GetRandomAvatarFromPool");
        }
        if ((dlgNo == DlgDef.DLG14 || dlgNo == DlgDef.DLG20) && idx == 2)
        {
            OpenAlbum();
        }
    }

    public void OnClickMdlDlg2BtnRight(ushort dlgNo)
    {
        if (dlgNo == DlgDef.DLG6)
        {
            NativeCamera.OpenSettings();
        }
    }

    public void OnGetRandomAvatarFromPool(string avatar)
    {
        // An empty string leaves the current avatar and path unchanged.
        if (avatar != string.Empty)
        {
            StartCoroutine(GlobalTools.LoadImgByUrl(avatar, rawimgAvatar));
            GlobalData.avatarFilePath = avatar;
        }
    }

    public void OpenAlbum()
    {
        jo.Call("TakePhoto", "takeSave", name, savePath);
    }

    public void OpenCamera()
    {
        jo.Call("TakePhoto", "takePhoto", name, savePath);
    }

    void callback_PickImage_With_Base64(string base64) //获取base64图片
    {
        Texture2D texture2D = IOSAlbumCamera.Base64StringToTexture2D(base64);
        rawimgAvatar.texture = texture2D;

        // The decoded texture is re-encoded and written to one fixed file, overwritten on each
        // pick, so the recorded path always points to a file on disk.
        string strFile = Application.persistentDataPath + "/tempavatar.png";
        byte[] contents = (rawimgAvatar.texture as Texture2D).EncodeToPNG();
        System.IO.File.WriteAllBytes(strFile, contents);
        GlobalData.avatarFilePath = strFile;
    }

    void message(string path)
    {
        // Loads the image at the given file path into the avatar and records that path.
        StartCoroutine(GlobalTools.LoadImgByFilePath(path, rawimgAvatar));
        GlobalData.avatarFilePath = path;
    }
}
