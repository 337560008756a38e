// Stand-in of AVPro Video's IMediaControl: playback control of an opened media file (times in ms).
namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        void Play();
        void Pause();
        void Stop();
        void Rewind();
        void Seek(float timeMs);
        bool IsPlaying();
        bool IsFinished();
        void SetLooping(bool looping);
        void SetVolume(float volume);
        float GetVolume();
        float GetCurrentTimeMs();
    }
}
