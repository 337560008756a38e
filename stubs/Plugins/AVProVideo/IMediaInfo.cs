// Stand-in of AVPro Video's IMediaInfo: facts about the opened media file.
namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaInfo
    {
        // 0 while nothing (or a URL still downloading) is open.
        float GetDurationMs();
    }
}
