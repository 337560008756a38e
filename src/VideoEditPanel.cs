/*
 * Drives the video property panel. It binds to one video object at a time through SetOBJ, copies
 * that object's VideoModel state into the controls, and writes control changes back to the model
 * and its MediaPlayer. Create clones a template video object, tags it with marker children,
 * parents it and binds it. Play opens the path or URL in the input field on the first play and
 * locks the setup controls, and stop unlocks them and closes the video after a short delay.
 * Hierarchy attribute changes and clicks on content buttons switch the playback controls, and the
 * object named "AR模板" forces them off while their earlier state is kept for restoring.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;
using DG.Tweening;
using System.Text.RegularExpressions;

public class VideoEditPanel : MonoBehaviour
{
    GameObject parentGO;
    GameObject createObj;



    Button addVideoButton;
    Toggle stopToggle;



    #region 实例
    /// <summary>
    /// Set in Awake to this component; other scripts reach the panel through it.
    /// </summary>
    public static VideoEditPanel Instance;
    #endregion

    public string str;
    Regex testingUrl = new Regex(@"(https?|ftp|file)://[-A-Za-z0-9+&@#/%?=~_|!:,.;]+[-A-Za-z0-9+&@#/%=~_|]");
    public InputField inputField_PathOrUrl;
    public GameObject videoObject;
    public VideoModel operationVideoModel;
    public MediaPlayer mediaPlayer;
    //使用mediaplayer 播放视频类
    public ApplyToMesh applyToMesh_Target;
    public InputField input_path;
    public Dropdown dropDown_shape;
    public Toggle toggle_loop;
    public Toggle trigger_auto;
    public Toggle trigger_toObject;
    public VideoTriggerType triggerType;
    public InputField input_objectID;
    public Toggle toggle_play;
    public Toggle toggle_pause;
    public Toggle toggle_stop;
    public Slider slider_progress;
    public Text tex;
    //标签是否已经打开
    public bool isOpen;
    public bool isPause;
    void Awake()
    {
        Instance = GetComponent<VideoEditPanel>();
        parentGO = gameObject;
        // Template video object that Create clones.
        createObj = GameObject.Find("ParentObjcopy/VideoObject.avi").gameObject;

        addVideoButton = parentGO.transform.Find("AddVideoButton").GetComponent<Button>();

        inputField_PathOrUrl = parentGO.transform.Find("InputField_PathOrUrl").GetComponent<InputField>();



        toggle_play = parentGO.transform.Find("PlayPanel/Toggle_Play").GetComponent<Toggle>();
        toggle_pause = parentGO.transform.Find("PlayPanel/Toggle_Pause").GetComponent<Toggle>();
        stopToggle = parentGO.transform.Find("PlayPanel/Toggle_Stop").GetComponent<Toggle>();
        slider_progress = parentGO.transform.Find("PlayPanel/Slider").GetComponent<Slider>();
        // This slider sets volume, not progress, so 1 starts it at full volume.
        slider_progress.value = 1;
        slider_progress.onValueChanged.AddListener(delegate (float arg0)
        {
            // Stored on the player so the volume applies when a video is opened later; Control is
            // set directly only when it already exists.
            mediaPlayer.m_Volume = arg0;
            if (mediaPlayer.Control != null)
            {
                mediaPlayer.Control.SetVolume(arg0);
            }
        });
        // The path field only displays text; edits go through input_path.
        inputField_PathOrUrl.interactable = false;
        stopToggle.gameObject.SetActive(false);
    }
    void Start()
    {
        // Makes sure a VideoManager exists before DropdownShape reads its template meshes.
        if (GameObject.Find("VideoManager") == null)
        {
            GameObject videoManager = AssetBundleManager.Instance.GetObjName("VideoManager");
            videoManager.name = "VideoManager";
        }

        addVideoButton.onClick.AddListener(delegate()
        {
            // Clears the sprite picker's current selection and its search text.
            SelectSpritetUI.Instance.SetAvi(null);
            SelectSpritetUI.Instance.findInputField.text = null;
        });

        input_path.onEndEdit.AddListener(delegate (string var)
        {
            // Keeps the previous url, because Load overwrites the model's url with the new text.
            str = operationVideoModel.url;
            operationVideoModel.Load(var);
            Debug.Log(var);

            Debug.Log(StartScript.WindowsToIOS(var.ToLower()).Contains(StartScript.WindowsToIOS(EditProjectUI.btn_path.ToLower())));

            // Text that is not a URL is reverted. For example, typing "clip.mp4" loads it once,
            // then the field and the model go back to the old url and reload it.
            if (RegexUtil.IsURL(var))
            {
                // The path is recorded against the object's UUID only when the player reports
                // is_result.
                if (mediaPlayer.is_result == true)
                {
                    NeedJson.Instance.SetPathList(StartScript.GetUUID(videoObject), var);
                }
            }
            else
            {
                input_path.text = str;
                operationVideoModel.Load(str);
            }
        });
        // contentButtonObj's event is static, so OnDestroy removes this handler to stop a
        // destroyed panel being called.
        HierarchyUI.Instance.ChangeAttributeEvent += SetSate;
        contentButtonObj.SingleClickButtonObjEvent += SingleClickButtonObj;
        // Snapshot of the starting interactable states, used later as restore values by
        // SingleClickButtonObj.
        addVideoButtonshow = addVideoButton.GetComponent<Button>().interactable;
        Toggle_playshow = toggle_play.interactable;
        Toggle_pauseshow = toggle_pause.interactable;
        Toggle_stopshow = toggle_stop.interactable;
        slidershow = slider_progress.interactable;
    }

    void OnDestroy()
    {
        HierarchyUI.Instance.ChangeAttributeEvent -= SetSate;
        contentButtonObj.SingleClickButtonObjEvent -= SingleClickButtonObj;
    }
    /// <summary>
    /// Sets all five playback controls to info and updates the snapshot as well, so a later click
    /// on a non-template object restores this value.
    /// </summary>
    void SetSate(bool info)
    {
        addVideoButton.GetComponent<Button>().interactable = info;
        addVideoButtonshow = addVideoButton.GetComponent<Button>().interactable;

        toggle_play.interactable = info;
        Toggle_playshow = toggle_play.interactable;

        toggle_pause.interactable = info;
        Toggle_pauseshow = toggle_pause.interactable;

        toggle_stop.interactable = info;
        Toggle_stopshow = toggle_stop.interactable;

        slider_progress.interactable = info;
        slidershow = slider_progress.interactable;
    }


    /// <summary>
    /// Saved interactable state of each playback control while the template object has them forced
    /// off.
    /// </summary>
    bool addVideoButtonshow;

    bool Toggle_playshow;

    bool Toggle_pauseshow;

    bool Toggle_stopshow;

    bool slidershow;

    // The template object is the one clicked last, so its lock is not saved again.
    bool isTemplate;
    /// <summary>
    /// The first click on "AR模板" in a row saves the current states, then every such click disables
    /// the five controls; a click on any other object restores them. Trace: controls on, click
    /// template (saves true, disables), click template again (no save, so the saved true is not
    /// replaced by false), click another object (restores true).
    /// </summary>
    void SingleClickButtonObj(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (go.name == "AR模板")
        {
            if (!isTemplate)
            {
                addVideoButtonshow = addVideoButton.GetComponent<Button>().interactable;
                Toggle_playshow = toggle_play.interactable;
                Toggle_pauseshow = toggle_pause.interactable;
                Toggle_stopshow = toggle_stop.interactable;
                slidershow = slider_progress.interactable;
            }
            isTemplate = true;

            addVideoButton.GetComponent<Button>().interactable = false;

            toggle_play.interactable = false;

            toggle_pause.interactable = false;

            toggle_stop.interactable = false;

            slider_progress.interactable = false;
        }
        else
        {
            isTemplate = false;
            addVideoButton.GetComponent<Button>().interactable = addVideoButtonshow;
            toggle_play.interactable = Toggle_playshow;
            toggle_pause.interactable = Toggle_pauseshow;
            toggle_stop.interactable = Toggle_stopshow;
            slider_progress.interactable = slidershow;
        }
    }

    /// <summary>
    /// Loads the url into the model, switches the stop toggle on, and records the path when
    /// is_result is set. Video_Stop then sees stop on, unlocks the controls and closes any open
    /// video.
    /// </summary>
    public void SetUrl(string _url)
    {
        input_path.text = _url;
        videoObject.GetComponent<VideoModel>().Load(_url);
        stopToggle.isOn = true;
        if (mediaPlayer.is_result == true)
        {
            NeedJson.Instance.SetPathList(StartScript.GetUUID(videoObject), _url);
        }

        Video_Stop();
    }

    public void SetOBJ(GameObject _video)
    {
        // A null argument leaves the panel bound to its current object.
        if (_video != null)
        {
            videoObject = _video;
            // The MediaPlayer child is activated before its components are read, since
            // VideoModel.Video_Stop can leave it inactive.
            videoObject.transform.Find("MediaPlayer").gameObject.SetActive(true);
            mediaPlayer = videoObject.transform.Find("MediaPlayer").GetComponent<MediaPlayer>();
            applyToMesh_Target = mediaPlayer.GetComponent<ApplyToMesh>();
            operationVideoModel = _video.GetComponent<VideoModel>();

            RestorePanelData(operationVideoModel);
            // In AR mode the shape dropdown and the loop toggle are hidden.
            if (EditProjectUI.is_ar)
            {
                dropDown_shape.gameObject.SetActive(false);
                toggle_loop.gameObject.SetActive(false);
            }
            else
            {
                dropDown_shape.gameObject.SetActive(true);
                toggle_loop.gameObject.SetActive(true);
            }

            parentGO.SetActive(true);
        }
    }

    /// <summary>
    /// Static counter shared by every panel and appended to new names: the first video gets suffix
    /// 1, the next 2, and so on.
    /// </summary>
    static int sum = 1;
    //生成视频
    public GameObject Create()
    {
        GameObject go = Instantiate(createObj);
        // The new GUID also goes into the "uuid:" marker child below.
        go.GetComponent<VideoModel>().id = Guid.NewGuid().ToString();
        go.name = GetTable.GetAttribute("video") + (sum++);
        // Empty child objects carry metadata in their names as "key:value" pairs.
        GameObject modelMarker = new GameObject();
        modelMarker.name = "model:VideoObject.avi";
        modelMarker.transform.SetParent(go.transform);

        GameObject needsaveMarker = new GameObject();
        needsaveMarker.name = "needsave:true";
        needsaveMarker.transform.SetParent(go.transform);

        GameObject uuidMarker = new GameObject();
        uuidMarker.name = "uuid:" + go.GetComponent<VideoModel>().id;
        uuidMarker.transform.SetParent(go.transform);

        GameObject synchroMarker = new GameObject();
        synchroMarker.name = "synchro:false";
        synchroMarker.transform.SetParent(go.transform);
        go.SetActive(true);

        go.GetComponent<MeshRenderer>().enabled = true;
        go.GetComponent<MeshCollider>().enabled = true;
        ParentObj.Instance.SetParent(null, go);
        // Position is set after parenting, so it is relative to whatever parent SetParent chose.
        go.transform.localPosition = Vector3.one;
        go.transform.localScale = Vector3.one;
        SetOBJ(go);

        return go;
    }
    /// <summary>
    /// Acts only when the toggle turns on. Choosing Auto locks the object ID field, since no linked
    /// object is needed.
    /// </summary>
    public void Trigger_Auto()
    {
        if (trigger_auto.isOn)
        {
            triggerType = VideoTriggerType.Auto;
            operationVideoModel.trigger = VideoTriggerType.Auto;
            input_objectID.interactable = false;
        }
    }
    public void Trigger_ToObject()
    {
        if (trigger_toObject.isOn)
        {
            triggerType = VideoTriggerType.ToObject;
            operationVideoModel.trigger = VideoTriggerType.ToObject;
            input_objectID.interactable = true;
        }
    }
    public void InputObjectIDChange()
    {
        operationVideoModel.relationObjectID = input_objectID.text;
    }
    /// <summary>
    /// On the first play, videoObject and applyToMesh_Target are required. Output is routed to this
    /// object's renderer, the setup controls are locked, loop is applied, and the path is opened
    /// with autoplay. When the video is already open, for example resuming after a pause, only Play
    /// is called.
    /// </summary>
    public void Video_Play()
    {
        if (toggle_play.isOn)
        {
            //如果没有播放
            if (!isOpen)
            {
                if (videoObject == null)
                {
                    return;
                }
                if (applyToMesh_Target == null)
                {
                    return;
                }
                //播放到这个物体上
                applyToMesh_Target._mesh = videoObject.GetComponent<MeshRenderer>();
                SetControlsInteractable(false);
                isOpen = true;
                operationVideoModel.isOpen = isOpen;
                mediaPlayer.m_Loop = (toggle_loop.isOn);
                try
                {
                    if (testingUrl.IsMatch(input_path.text))
                    {
                        mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, input_path.text, true);
                    }
                    else
                    {
                        mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, input_path.text, true);
                    }

                }
                catch (Exception e)
                {
                    // isOpen is already true here, so Video_Stop runs CloseVideo, which resets the
                    // player and the flag.
                    Debug.LogWarning(e.Message);
                    toggle_stop.isOn = true;
                    Video_Stop();
                    return;
                }
            }
            mediaPlayer.Play();
        }
    }
    void Update()
    {
        if (mediaPlayer != null)
        {
            // Exact equality of current and total time means the video has ended. It is then
            // rewound and paused, and the toggles show pause.
            if (mediaPlayer.GetCurrentTimeMs() == mediaPlayer.GetallTime())
            {
                mediaPlayer.Control.Rewind();
                mediaPlayer.Seek(0f);
                mediaPlayer.Pause();

                toggle_play.isOn = false;
                toggle_pause.isOn = true;
            }
        }
    }

    IEnumerator GetDoTweent()
    {
        tex.GetComponent<DOTweenAnimation>().DOPlayBackwards();
        // Yielding a plain value waits one frame before the tween plays forward again.
        yield return 2;
        tex.GetComponent<DOTweenAnimation>().DOPlayForward();
    }
    /// <summary>
    /// Acts only when the pause toggle turns on; the pause flag is also stored on the model so
    /// RestorePanelData can show it later.
    /// </summary>
    public void Video_Pause()
    {
        if (toggle_pause.isOn)
        {
            videoObject.GetComponent<VideoModel>().isPause = true;
            isPause = true;
            mediaPlayer.Pause();
        }
    }
    /// <summary>
    /// Controls are unlocked whenever the stop toggle is on, but the video is closed only if it is
    /// open.
    /// </summary>
    public void Video_Stop()
    {
        if (toggle_stop.isOn)
        {
            
                SetControlsInteractable(true);
            if (isOpen)
            {
                StartCoroutine(CloseVideo());
            }
        }
    }
    /// <summary>
    /// isOpen stays true for 0.1 s after CloseVideo. A play in that window calls Play without
    /// reopening the video.
    /// </summary>
    IEnumerator CloseVideo()
    {
        mediaPlayer.CloseVideo();
        yield return new WaitForSeconds(0.1f);
        applyToMesh_Target._mesh = null;
        isOpen = false;
        operationVideoModel.isOpen = isOpen;
    }
    /// <summary>
    /// Locking always disables the object ID field. Unlocking enables it only when the ToObject
    /// trigger is selected. For example, unlocking with Auto selected leaves it disabled.
    /// </summary>
    void SetControlsInteractable(bool active)
    {
        input_path.interactable = active;
        dropDown_shape.interactable = active;
        toggle_loop.interactable = active;
        trigger_auto.interactable = active;
        trigger_toObject.interactable = active;
        if (active)
        {
            if (trigger_toObject.isOn)
            {
                input_objectID.interactable = active;
            }
        }
        else
        {
            input_objectID.interactable = active;
        }
    }
    /// <summary>
    /// Destroy takes effect at the end of the frame, so the MeshCollider is added while the
    /// BoxCollider still exists.
    /// </summary>
    public void DropdownShape()
    {
        if (videoObject.GetComponent<BoxCollider>() != null)
        {
            Destroy(videoObject.GetComponent<BoxCollider>());
            if (videoObject.GetComponent<MeshCollider>() == null)
            {
                videoObject.AddComponent<MeshCollider>();
            }
        }

        // Indices 0, 1 and 2 map to Plane, Sphere and Cube, and any other value changes nothing.
        // RestorePanelData sets the dropdown with (int)shape, so the enum values must keep this
        // same order.
        switch (dropDown_shape.value)
        {
            case 0:
                videoObject.GetComponent<MeshFilter>().mesh = VideoManager.Instance.planeObject.GetComponent<MeshFilter>().mesh;
                videoObject.GetComponent<MeshCollider>().sharedMesh = VideoManager.Instance.planeObject.GetComponent<MeshCollider>().sharedMesh;
                operationVideoModel.shape = VideoShapeType.Plane;
                break;
            case 1:
                videoObject.GetComponent<MeshFilter>().mesh = VideoManager.Instance.sphereObject.GetComponent<MeshFilter>().mesh;
                videoObject.GetComponent<MeshCollider>().sharedMesh = VideoManager.Instance.sphereObject.GetComponent<MeshCollider>().sharedMesh;
                operationVideoModel.shape = VideoShapeType.Sphere;
                break;
            case 2:
                videoObject.GetComponent<MeshFilter>().mesh = VideoManager.Instance.cubeObject.GetComponent<MeshFilter>().mesh;
                videoObject.GetComponent<MeshCollider>().sharedMesh = VideoManager.Instance.cubeObject.GetComponent<MeshCollider>().sharedMesh;
                operationVideoModel.shape = VideoShapeType.Cube;
                break;
            default:
                break;
        }
    }
    public void Video_Loop()
    {
        if (toggle_loop.isOn)
        {
            operationVideoModel.isLoop = true;
        }
        else
        {
            operationVideoModel.isLoop = false;
        }
    }
    /// <summary>
    /// A trigger that is neither Auto nor ToObject leaves both trigger toggles as they were. An
    /// open model locks the controls and shows play; otherwise play is off, pause follows the
    /// model, and stop is on.
    /// </summary>
    public void RestorePanelData(VideoModel videoModel)
    {
        input_path.text = videoModel.url;
        dropDown_shape.value = (int)videoModel.shape;
        toggle_loop.isOn = videoModel.isLoop;
        if (videoModel.trigger == VideoTriggerType.Auto)
        {
            trigger_auto.isOn = true;
        }
        else if (videoModel.trigger == VideoTriggerType.ToObject)
        {
            trigger_toObject.isOn = true;
            input_objectID.text = videoModel.relationObjectID;
        }
        isOpen = videoModel.isOpen;
        isPause = videoModel.isPause;
        if (isOpen)
        {
            SetControlsInteractable(false);
            toggle_play.isOn = true;
        }
        else
        {

            toggle_play.isOn = false;
            toggle_pause.isOn = isPause;
            toggle_stop.isOn = true;
            
        }
    }
}
