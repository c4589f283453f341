// Stand-in for the iOS album/camera plugin component. It is only used on iOS, where the native side
// calls back with the picked image as base64; nothing calls back on this Android stand-in.
using System;
using UnityEngine;

public class IOSAlbumCamera : MonoBehaviour
{
    public Action<string> CallBack_PickImage_With_Base64;

    public static Texture2D Base64StringToTexture2D(string base64)
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(Convert.FromBase64String(base64));
        return texture;
    }
}
