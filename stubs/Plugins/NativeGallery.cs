// Stand-in for the NativeGallery phone plugin. The gallery holds no pictures: a pick returns the
// file a test sets in NextPickedFile when the mime filter shows it ("image/*", or "image/png" for a
// .png file); otherwise the callback gets null, as when the user cancels.
using System;

public static class NativeGallery
{
    public static string NextPickedFile;

    public static void GetImageFromGallery(Action<string> callback, string title, string mime, int maxSize)
    {
        string sPath = NextPickedFile;
        NextPickedFile = null;
        callback(sPath != null && (mime.EndsWith("/*") || sPath.EndsWith("." + mime.Substring(mime.IndexOf('/') + 1))) ? sPath : null);
    }
}
