// Stand-in for the NIM IM SDK's NOS file storage and its cloud. Upload2 stores a copy of the file
// under StoreDir (one folder per tag, the tag registered by InitNosTags) and answers 200 with its
// file:// URL; Download fetches such a URL into the SDK's data folder and answers 200 with the
// local path. Any other file or URL answers 404. Transfers finish on the next frame (through
// Loom), as a phone's would after the call returns.
using System;
using System.Collections.Generic;
using System.IO;

namespace NIM.Nos
{
    public class NosTagInfo
    {
        public string Name { get; set; }
        public long ExpiredSeconds { get; set; }
    }

    public class ProgressData
    {
        public long CurrentSize { get; set; }
        public long TotalSize { get; set; }
    }

    public delegate void UploadResultHandler(int rescode, string url);
    public delegate void DownloadResultHandler(int rescode, string filePath, string callId, string resId);
    public delegate void ProgressResultHandler(ProgressData prgData);

    public static class NosAPI
    {
        // STAND-IN ENTRY: the cloud's storage folder.
        public static readonly string StoreDir = Path.Combine(Path.GetTempPath(), "nim-nos");

        private static readonly HashSet<string> setTags = new HashSet<string>();

        public static void InitNosTags(List<NosTagInfo> tags)
        {
            foreach (NosTagInfo tag in tags)
            {
                setTags.Add(tag.Name);
            }
        }

        public static void Upload2(string filePath, string tag, UploadResultHandler cb, ProgressResultHandler progressCb, object userData)
        {
            Loom.QueueOnMainThread(() =>
            {
                string url = tag != null && setTags.Contains(tag) ? Store(filePath, tag, progressCb) : null;
                cb(url == null ? 404 : 200, url);
            });
        }

        public static void Download(string url, DownloadResultHandler cb, ProgressResultHandler progressCb = null, object userData = null)
        {
            Loom.QueueOnMainThread(() =>
            {
                string filePath = Fetch(url, progressCb);
                cb(filePath == null ? 404 : 200, filePath, url, filePath == null ? null : Path.GetFileName(filePath));
            });
        }

        // Stores a local file in the cloud; its file:// URL, or null when there is no such file.
        internal static string Store(string filePath, string folder, ProgressResultHandler progressCb)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            string dest = Path.Combine(StoreDir, folder, Guid.NewGuid().ToString("N") + Path.GetExtension(filePath));
            Copy(filePath, dest, progressCb);
            return new Uri(dest).AbsoluteUri;
        }

        // Fetches a stored file into the data folder; its local path, or null for any other URL.
        internal static string Fetch(string url, ProgressResultHandler progressCb)
        {
            if (url == null || !url.StartsWith("file://") || !File.Exists(new Uri(url).LocalPath))
            {
                return null;
            }
            string src = new Uri(url).LocalPath;
            string dest = Path.Combine(ClientAPI.DataDir, "NosDownload", Path.GetFileName(src));
            if (Path.GetFullPath(dest) != Path.GetFullPath(src))
            {
                Copy(src, dest, progressCb);
            }
            return dest;
        }

        private static void Copy(string src, string dest, ProgressResultHandler progressCb)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            using (FileStream input = File.OpenRead(src))
            using (FileStream output = File.Create(dest))
            {
                byte[] buffer = new byte[32768];
                int n;
                while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, n);
                    if (progressCb != null)
                    {
                        progressCb(new ProgressData { CurrentSize = output.Length, TotalSize = input.Length });
                    }
                }
            }
        }
    }
}
