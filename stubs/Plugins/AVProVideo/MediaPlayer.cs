// Stand-in of AVPro Video's MediaPlayer, with the project's own additions (is_result, Seek,
// GetCurrentTimeMs, GetallTime). Nothing is decoded: an opened file plays on a clock that Update
// advances by Time.deltaTime. Its length comes from the WAV header; any other file may say
// "duration=SECONDS" in plain text, else it lasts 10 s. A URL is fetched in the background for its
// length; one that cannot be read fails to open.
using System;
using System.IO;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation
        {
            AbsolutePathOrURL,
            RelativeToStreamingAssetsFolder
        }

        public string m_VideoPath;
        public float m_Volume = 1f;
        public bool m_Loop;

        // Project addition: true when the last open found its file (or took its URL).
        public bool is_result;

        private Clock clock;
        private WWW download;

        // Null until a video has been opened; kept after CloseVideo.
        public IMediaControl Control { get { return clock; } }
        public IMediaInfo Info { get { return clock; } }

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
        {
            m_VideoPath = path;
            if (clock == null)
            {
                clock = new Clock();
            }
            clock.Close();
            clock.volume = m_Volume;
            clock.loop = m_Loop;
            download = null;
            is_result = false;
            if (string.IsNullOrEmpty(path))
            {
                Debug.LogError("[AVProVideo] No file path specified");
                return false;
            }
            string full = Resolve(location, path);
            Uri uri;
            if (Uri.TryCreate(full, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
            {
                download = new WWW(full);
            }
            else
            {
                if (full.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    full = full.Substring(7);
                }
                if (!File.Exists(full))
                {
                    Debug.LogError("[AVProVideo] File not found: " + full);
                    return false;
                }
                clock.Load(AudioClip.LengthOf(File.ReadAllBytes(full)) * 1000f);
            }
            is_result = true;
            clock.playing = autoPlay;
            return true;
        }

        public void CloseVideo()
        {
            download = null;
            if (clock != null)
            {
                clock.Close();
            }
        }

        public void Play()
        {
            if (clock != null)
            {
                clock.Play();
            }
        }

        public void Pause()
        {
            if (clock != null)
            {
                clock.Pause();
            }
        }

        public void Stop()
        {
            if (clock != null)
            {
                clock.Stop();
            }
        }

        // Project addition: seeks to a time in ms.
        public void Seek(float timeMs)
        {
            if (clock != null)
            {
                clock.Seek(timeMs);
            }
        }

        // Project addition: the playback position in ms (0 when nothing is open).
        public float GetCurrentTimeMs()
        {
            return clock == null ? 0f : clock.GetCurrentTimeMs();
        }

        // Project addition: the clip's length in ms, -1 while none is known (nothing open), so it
        // never equals the current time then.
        public float GetallTime()
        {
            return clock == null || !clock.loaded ? -1f : clock.GetDurationMs();
        }

        // A copy gets a clock of its own at the same place.
        protected internal override void OnInstantiated(Component source)
        {
            if (clock != null)
            {
                clock = clock.Copy();
            }
        }

        private void Update()
        {
            if (download != null && download.isDone)
            {
                if (download.error == null)
                {
                    clock.Load(AudioClip.LengthOf(download.bytes) * 1000f);
                }
                else
                {
                    is_result = false;
                    Debug.LogError("[AVProVideo] Loading failed: " + download.error);
                }
                download = null;
            }
            if (clock != null)
            {
                clock.Advance(Time.deltaTime * 1000f);
            }
        }

        private static string Resolve(FileLocation location, string path)
        {
            switch (location)
            {
                case FileLocation.RelativeToStreamingAssetsFolder:
                    return Path.Combine(Application.streamingAssetsPath, path);
                default:
                    return path;
            }
        }

        // The playback clock (times in ms); it stops at the end unless it loops.
        private class Clock : IMediaControl, IMediaInfo
        {
            public Clock Copy()
            {
                return (Clock)MemberwiseClone();
            }

            public bool loaded;
            public bool playing;
            public bool loop;
            public float volume = 1f;
            private float time;
            private float duration;

            public void Load(float durationMs)
            {
                loaded = true;
                duration = durationMs;
                time = 0f;
            }

            public void Close()
            {
                loaded = playing = false;
                time = duration = 0f;
            }

            public void Advance(float ms)
            {
                if (!loaded || !playing)
                {
                    return;
                }
                time += ms;
                if (time < duration)
                {
                    return;
                }
                if (loop && duration > 0f)
                {
                    time %= duration;
                }
                else
                {
                    time = duration;
                    playing = false;
                }
            }

            public void Play() { playing = true; }
            public void Pause() { playing = false; }
            public void Stop() { playing = false; }
            public void Rewind() { Seek(0f); }
            public void Seek(float timeMs) { time = Math.Max(0f, Math.Min(duration, timeMs)); }
            public bool IsPlaying() { return playing; }
            public bool IsFinished() { return loaded && !loop && time >= duration; }
            public void SetVolume(float v) { volume = v; }
            public float GetCurrentTimeMs() { return time; }
            public float GetDurationMs() { return loaded ? duration : 0f; }
        }
    }
}
