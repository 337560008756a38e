using UnityEngine;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// Sound of a sound object: plays a file of the open project's Source/ folder through the
/// object's AVPro player.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public MediaPlayer mediaPlayer;
    // File name under Source/, without the folder.
    public string path;
    // Should be playing.
    public bool is_onplay;
    // Playback was started by the panel's Play button.
    public bool is_play_btn;
    // -1 stopped or not loaded, 0 playing, 1 paused.
    public int play_status = -1;

    public void load(string _path)
    {
        path = _path;
        play_status = -1;
        // A new sound has no file until one is picked.
        if (string.IsNullOrEmpty(path))
        {
            mediaPlayer.CloseVideo();
            return;
        }
        mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, EditProjectUI.btn_path + "Source/" + path, false);
    }

    public void play()
    {
        mediaPlayer.Play();
        play_status = 0;
    }

    public void pause()
    {
        mediaPlayer.Pause();
        play_status = 1;
    }

    // Stops and goes back to the start.
    public void stop()
    {
        mediaPlayer.Stop();
        mediaPlayer.Seek(0f);
        play_status = -1;
    }

    // 0 to 1; SetVolume keeps m_Volume and the open player in step.
    public float GetVolume()
    {
        return mediaPlayer.m_Volume;
    }

    public void SetVolume(float volume)
    {
        mediaPlayer.m_Volume = volume;
        if (mediaPlayer.Control != null)
        {
            mediaPlayer.Control.SetVolume(volume);
        }
    }
}
