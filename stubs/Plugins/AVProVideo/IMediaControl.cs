// Stand-in of AVPro Video's IMediaControl: playback control of an opened media file (times in ms).
namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        void Rewind();
        bool IsPlaying();
        bool IsFinished();
        void SetVolume(float volume);
        float GetCurrentTimeMs();
    }
}
