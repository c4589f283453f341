// Stand-in for Unity's WWW download. There is no network behind the stand-in engine: a file:// URL or a
// plain local path is read for real, any other address fails as on a phone that cannot reach it.
// The read is done when the WWW is made, so a coroutine that yields it goes on at the next frame.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            string sPath = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                sPath = url.Substring(7);
                while (sPath.StartsWith("//")) sPath = sPath.Substring(1);
            }
            else if (url.Contains("://"))
            {
                error = "Cannot resolve destination host";
                return;
            }
            try
            {
                bytes = File.ReadAllBytes(Uri.UnescapeDataString(sPath));
            }
            catch (Exception ex)
            {
                error = ex is FileNotFoundException || ex is DirectoryNotFoundException ? "Cannot open file: " + sPath : ex.Message;
            }
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        // A new texture of the downloaded image each time; after an error, a blank 8x8 one.
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(8, 8);
                if (bytes != null) tex.LoadImage(bytes);
                return tex;
            }
        }

        // Frees the download; a texture taken from it stays.
        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.Networking
{
    // GlobalTools imports this namespace; nothing in it is called.
    internal static class NetworkingNamespace
    {
    }
}
