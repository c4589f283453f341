// Stand-in for the NativeCamera phone plugin. There is no camera: a picture is taken only when a
// test hands one over in NextPhotoFile; otherwise the callback gets null, as when the user cancels.
using System;

public static class NativeCamera
{
    public enum Permission { Denied, Granted }

    public static Permission permission = Permission.Granted;
    public static string NextPhotoFile;
    public static int iSettingsOpened;

    public static Permission CheckPermission()
    {
        return permission;
    }

    public static bool CanOpenSettings()
    {
        return true;
    }

    public static void OpenSettings()
    {
        iSettingsOpened++;
    }

    public static void TakePicture(Action<string> callback, int maxSize)
    {
        string sPath = NextPhotoFile;
        NextPhotoFile = null;
        callback(sPath);
    }
}
