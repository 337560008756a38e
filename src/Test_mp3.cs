/*
 * Plays one mp3 through an AVPro Video MediaPlayer: Start opens it from a URL under
 * EditProjectUI.url_ip with autoplay, and public handlers play, stop or pause it. Update logs
 * duration and current time each frame.
 */
using UnityEngine;
using System.Collections;
using RenderHeads.Media.AVProVideo;

public class Test_mp3 : MonoBehaviour {


    public MediaPlayer go;

	void Start () {
        go.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, EditProjectUI.url_ip + "audio/product/mp3/1502071631749_264568.mp3?e=3078871635&amp;token=TOKEN_PLACEHOLDER", true);
    }

    public void onPlay()
    {
        go.gameObject.SetActive(true);
        go.Play();
    }
    public void onStop()
    {
        go.Stop();
        go.gameObject.SetActive(false);
    }
    public void onPause()
    {
        go.Pause();
    }
    void Update()
    {
        Debug.Log(go.Info.GetDurationMs());
        Debug.Log(go.Control.GetCurrentTimeMs());
    }
    IEnumerator TestMp3IE()
    {
        yield return null;

        WWW www = new WWW(@"file://E:\KwDownload\song\23.mp3");

    }
}
