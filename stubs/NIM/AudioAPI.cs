// Stand-in for the NIM IM SDK's audio module (voice recording and playback); there is no
// microphone or speaker. A recording lasts from StartCapture to StopCapture on the engine's clock
// and is written as a file of BYTES_PER_MS zero bytes per millisecond; playing a file
// lasts as long as its size says at the same rate, watched frame by frame through Loom.
using System;
using System.IO;

namespace NIMAudio
{
    public enum NIMAudioType
    {
        kNIMAudioAAC = 0,
    }

    public delegate void StartCaptureHandler(int rescode);
    public delegate void StopCaptureHandler(int rescode, string file_path, string file_ext, int file_size, int audio_duration);
    public delegate void PlayAudioHandler(int rescode, string file_path);

    public static class AudioAPI
    {
        public const int BYTES_PER_MS = 2;
        private static string sDir;
        private static StartCaptureHandler onStartCapture;
        private static StopCaptureHandler onStopCapture;
        private static PlayAudioHandler onPlayEnd;
        private static PlayAudioHandler onStopPlay;
        private static string sCapturePath;
        private static float fCaptureStart;
        private static string sPlayPath;
        private static float fPlayEnd;
        private static int iPlayNo;

        // STAND-IN ENTRY: what the next recording's stop reports (200, or the code of a failed recording).
        public static int NextStopCode = 200;

        // STAND-IN ENTRY: the file playing now, or null.
        public static string Playing
        {
            get { return sPlayPath; }
        }

        private static float Now
        {
            get { return UnityEngine.Time.realtimeSinceStartup; }
        }

        public static void InitModule(string userDataDir)
        {
            sDir = Path.Combine(string.IsNullOrEmpty(userDataDir) ? Path.GetTempPath() : userDataDir, "audio");
            Directory.CreateDirectory(sDir);
        }

        public static void UninitModule()
        {
            sDir = null;
            sCapturePath = null;
            sPlayPath = null;
        }

        public static void RegStartCaptureCb(StartCaptureHandler cb)
        {
            onStartCapture = cb;
        }

        public static void RegStopCaptureCb(StopCaptureHandler cb)
        {
            onStopCapture = cb;
        }

        public static void RegPlayEndCb(PlayAudioHandler cb)
        {
            onPlayEnd = cb;
        }

        public static void RegStopPlayCb(PlayAudioHandler cb)
        {
            onStopPlay = cb;
        }

        /// <summary>
        /// The format, volume, loudness and capture device are all ignored in this stub, unlike the
        /// NIM SDK, which records with them; the only result is a file whose size follows from the
        /// time elapsed.
        /// </summary>
        public static void StartCapture(NIMAudioType format, int volume, int loudness, string captureDevice)
        {
            if (sCapturePath != null)
            {
                return;
            }
            int rescode = 500;
            if (sDir != null)
            {
                sCapturePath = Path.Combine(sDir, Guid.NewGuid().ToString("N") + ".aac");
                File.WriteAllBytes(sCapturePath, new byte[0]);
                fCaptureStart = Now;
                rescode = 200;
            }
            if (onStartCapture != null)
            {
                onStartCapture(rescode);
            }
        }

        public static void StopCapture()
        {
            if (sCapturePath == null)
            {
                return;
            }
            string path = sCapturePath;
            sCapturePath = null;
            int rescode = NextStopCode;
            NextStopCode = 200;
            int iDuration = (int)Math.Round((Now - fCaptureStart) * 1000);
            File.WriteAllBytes(path, new byte[iDuration * BYTES_PER_MS]);
            if (onStopCapture != null)
            {
                onStopCapture(rescode, path, "aac", iDuration * BYTES_PER_MS, iDuration);
            }
        }

        /// <summary>
        /// The audio type is ignored in this stub, unlike the NIM SDK, which decodes the file by
        /// that type; nothing is played, and the end is timed only from the file's size.
        /// </summary>
        public static void PlayAudio(string filePath, NIMAudioType type)
        {
            int iNo = ++iPlayNo;
            sPlayPath = null;
            if (!File.Exists(filePath))
            {
                if (onPlayEnd != null)
                {
                    onPlayEnd(404, filePath);
                }
                return;
            }
            sPlayPath = filePath;
            fPlayEnd = Now + new FileInfo(filePath).Length / (BYTES_PER_MS * 1000f);
            Loom.QueueOnMainThread(() => WatchPlay(iNo));
        }

        private static void WatchPlay(int iNo)
        {
            if (iNo != iPlayNo || sPlayPath == null)
            {
                return;
            }
            if (Now < fPlayEnd)
            {
                Loom.QueueOnMainThread(() => WatchPlay(iNo));
                return;
            }
            string path = sPlayPath;
            sPlayPath = null;
            if (onPlayEnd != null)
            {
                onPlayEnd(200, path);
            }
        }

        // Reports a stop only when something is playing.
        public static void StopPlayAudio()
        {
            string path = sPlayPath;
            sPlayPath = null;
            if (path != null && onStopPlay != null)
            {
                onStopPlay(200, path);
            }
        }
    }
}
