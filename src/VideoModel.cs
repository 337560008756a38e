/*
 * Stores one video object's settings (id, url, shape, loop, trigger, linked object ID, open and
 * pause flags) and drives the MediaPlayer on its "MediaPlayer" child. Load records the url and
 * opens it without autoplay. A URL opens as an absolute path or URL, and anything else opens as
 * just its file name under the project's Avi folder, relative to StreamingAssets. SetVideo applies
 * the stored shape by copying meshes from VideoManager's templates. Video_Play routes output to
 * this object's renderer, and Video_Stop detaches it and deactivates the player.
 */
using UnityEngine;
using RenderHeads.Media.AVProVideo;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class VideoModel:MonoBehaviour
{
    public string id;
    public string url;
    public VideoShapeType shape;
    public bool isLoop;
    public VideoTriggerType trigger;
    public string relationObjectID;
    public bool isOpen;
    public bool isPause;

    Regex testingUrl = new Regex(@"(https?|ftp|file)://[-A-Za-z0-9+&@#/%?=~_|!:,.;]+[-A-Za-z0-9+&@#/%=~_|]");
    public MediaPlayer mediaPlayer;
    //使用mediaplayer 播放视频类
    public ApplyToMesh applyToMesh_Target;
    void Awake()
    {
        // Requires a child named "MediaPlayer" that carries both the MediaPlayer and ApplyToMesh
        // components.
        mediaPlayer = transform.Find("MediaPlayer").GetComponent<MediaPlayer>();
        applyToMesh_Target = transform.Find("MediaPlayer").GetComponent<ApplyToMesh>();
    }
    void Start()
    {
        // A BoxCollider is swapped for a MeshCollider, because SetVideo and the panel assign
        // sharedMesh on a MeshCollider.
        if (null != GetComponent<BoxCollider>())
        {
            Destroy(GetComponent<BoxCollider>());
            gameObject.AddComponent<MeshCollider>();
        }
        // Only the first material is checked, and only the exact "Standard" shader name is
        // replaced.
        if (GetComponent<MeshRenderer>().materials[0].shader.name == "Standard")
        {
            GetComponent<MeshRenderer>().materials[0].shader = Shader.Find("Standard (Specular setup)2");
        }
    }
    public void Load(string fileName)
    {
        url = fileName;
        try
        {
            if (testingUrl.IsMatch(url))
            {
                mediaPlayer.gameObject.SetActive(true);
                mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, url, false);
            }
            else
            {
                mediaPlayer.gameObject.SetActive(true);
                // Only the file name is kept. For example, "C:\media\clip.mp4" becomes
                // "C:/media/clip.mp4", and "clip.mp4" opens from btn_path + "Avi/clip.mp4". The
                // url field keeps the slash form.
                url = url.Replace('\\', '/');
                string[] strs = url.Split('/');
                string aviName = strs[strs.Length - 1];

                mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, EditProjectUI.btn_path + "Avi/" + aviName, false);
            }
        }
        catch (System.Exception e)
        {
            // Open errors are logged and the player is stopped and rewound instead of the
            // exception being passed on.
            Debug.LogWarning(e.Message);
            mediaPlayer.Stop();
            mediaPlayer.Seek(0f);
        }
    }

    public void SetVideo()
    {
        // Creates the VideoManager once; later calls use the one in the scene.
        if (GameObject.Find("VideoManager") == null)
        {
            GameObject videoManager = AssetBundleManager.Instance.GetObjName("VideoManager");
            videoManager.name = "VideoManager";
        }
        // A shape with no case here leaves the current meshes in place.
        switch (shape)
        {
            case VideoShapeType.Plane:
                gameObject.GetComponent<MeshFilter>().mesh = VideoManager.Instance.planeObject.GetComponent<MeshFilter>().mesh;
                gameObject.GetComponent<MeshCollider>().sharedMesh = VideoManager.Instance.planeObject.GetComponent<MeshCollider>().sharedMesh;
                break;
            case VideoShapeType.Sphere:
                gameObject.GetComponent<MeshFilter>().mesh = VideoManager.Instance.sphereObject.GetComponent<MeshFilter>().mesh;
                gameObject.GetComponent<MeshCollider>().sharedMesh = VideoManager.Instance.sphereObject.GetComponent<MeshCollider>().sharedMesh;
                break;
            case VideoShapeType.Cube:
                gameObject.GetComponent<MeshFilter>().mesh = VideoManager.Instance.cubeObject.GetComponent<MeshFilter>().mesh;
                gameObject.GetComponent<MeshCollider>().sharedMesh = VideoManager.Instance.cubeObject.GetComponent<MeshCollider>().sharedMesh;
                break;
        }
    }
    public void Video_Play()
    {
        applyToMesh_Target._mesh = gameObject.GetComponent<MeshRenderer>();
        mediaPlayer.Play();
        
    }

    /// <summary>
    /// Stops and rewinds only when a player control exists and is playing; unlike Video_Stop, it
    /// keeps the player active and keeps its path.
    /// </summary>
    public void StopPlay()
    {
        if (mediaPlayer.Control != null)
        {
            if (mediaPlayer.Control.IsPlaying())
            {
                mediaPlayer.Stop();
                mediaPlayer.Seek(0f);
            }
        } 
    }
    /// <summary>
    /// Detaches the output, deactivates the player child and clears its path before stopping and
    /// rewinding.
    /// </summary>
    public void Video_Stop()
    {
        applyToMesh_Target._mesh = null;
        mediaPlayer.gameObject.SetActive(false);
        mediaPlayer.m_VideoPath = null;
        mediaPlayer.Stop();
        mediaPlayer.Seek(0f);
    }
}
