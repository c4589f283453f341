// Stand-in for the Java side of the Android camera plugin (com.plugins.cameraplugin.CameraPlugin),
// reached through AndroidJavaObject. TakePhoto(mode, objName, savePath) opens the album ("takeSave")
// or the camera ("takePhoto"); the phone's album holds only the file a test sets in
// NativeGallery.NextPickedFile and the camera takes only NativeCamera.NextPhotoFile. A picture is
// copied into savePath and its path sent back as UnitySendMessage(objName, "message", path) would.
using System.IO;
using System.Reflection;
using UnityEngine;

public static class CameraPlugin
{
    public const string CLASS = "com.plugins.cameraplugin.CameraPlugin";

    public static void Call(string sMethod, object[] args)
    {
        if (sMethod != "TakePhoto" || args.Length != 3)
        {
            return;
        }
        bool bAlbum = (string)args[0] == "takeSave";
        string sFile = bAlbum ? NativeGallery.NextPickedFile : NativeCamera.NextPhotoFile;
        if (bAlbum)
        {
            NativeGallery.NextPickedFile = null;
        }
        else
        {
            NativeCamera.NextPhotoFile = null;
        }
        GameObject go = GameObject.Find((string)args[1]);
        if (sFile == null || go == null)
        {
            return;     // cancelled
        }
        Directory.CreateDirectory((string)args[2]);
        string sPath = Path.Combine((string)args[2], Path.GetFileName(sFile));
        File.Copy(sFile, sPath, true);
        foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
        {
            MethodInfo method = mb.GetType().GetMethod("message", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (mb.gameObject == go && method != null)
            {
                method.Invoke(mb, new object[] { sPath });
            }
        }
    }
}
