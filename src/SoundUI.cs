using UnityEngine;
using UnityEngine.UI;
using System;

public class SoundUI : MonoBehaviour {
    /// <summary>
    /// Set in Awake to this component so other scripts reach the panel through `SoundUI.Instance`;
    /// a later Awake on another instance replaces it.
    /// </summary>
    public static SoundUI Instance;//实例化当前对象
    public InputField nameInputField;//名字输入框
    private GameObject parentGO;
    private Slider volumeSlider;//音量滑动条
    private Button playButton;//播放按钮
    private Button pauseButton;//暂停按钮
    private Button stopButton;//停止按钮
    private Button selectButton;//选择按钮
    private Text volumeText;//音量值

    /// <summary>
    /// The sound object currently bound by `SetOBJ`. Every listener reads its MusicPlayer without a
    /// null check.
    /// </summary>
    private GameObject sourceObj;
    /// <summary>
    /// Hidden template found by scene path in Awake. `Create` clones it, and Awake fails if the
    /// path is absent.
    /// </summary>
    private GameObject createObj;

    private bool selectButtonshow;  //选择按钮状态
    private bool playButtonShow;    //播放按钮状态
    private bool pauseButtonShow;   //暂停按钮
    private bool volumeSliderShow;  //音量滑动条 
    private bool isTemplate;        // the template was selected last, so its lock is not saved again

    /// <summary>
    /// Holds the most recent clone returned by `Create`.
    /// </summary>
    private GameObject lastCreatedObj;
    void Awake() {
        // The child lookups below use exact names, so renaming a child in the hierarchy breaks
        // Awake.
        parentGO = this.gameObject;
      
        playButton = parentGO.transform.Find("PlayButton").GetComponent<Button>();
        pauseButton = parentGO.transform.Find("PauseButton").GetComponent<Button>();
        stopButton = parentGO.transform.Find("StopButton").GetComponent<Button>();
        selectButton = parentGO.transform.Find("SelectButton").GetComponent<Button>();
        Instance = parentGO.GetComponent<SoundUI>();
        nameInputField = parentGO.transform.Find("NameInputField").GetComponent<InputField>();
        volumeSlider = parentGO.transform.Find("VolumeSlider").GetComponent<Slider>();
        volumeText = parentGO.transform.Find("VolumeText").GetComponent<Text>();

        //获取克隆模板对象
        createObj = GameObject.Find("ParentObjcopy/sounds.mp3").gameObject;

        //开始将停止按钮关闭
        stopButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Static, so the numbering is shared by every panel and persists across selections. It starts
    /// at 1 and each `Create` uses the value and then increments it.
    /// </summary>
    private static int sum = 1;/// 静态对象名字序号

    // Use this for initialization
    void Start() {


        //名字输入框改变了，就更换音频
        nameInputField.onValueChanged.AddListener(delegate 
        {
            // Fires on every text change, including when `SetOBJ` assigns a different path.
            // Binding an object therefore reloads its audio and re-records its path, and resets
            // the panel to the stopped look.
            playButton.interactable = true;
            pauseButton.interactable = false;
            // A scale of zero hides a button while leaving it active, so play and pause are
            // swapped by scale.
            playButton.transform.localScale = new Vector3(1,1, 1);
            pauseButton.transform.localScale = new Vector3(0, 0, 0);
            sourceObj.GetComponent<MusicPlayer>().load(StringToUTF8(nameInputField.text));
            sourceObj.GetComponent<MusicPlayer>().is_onplay = false;
            // Stores the path under the object's UUID with a "Source/" prefix, for example
            // "Source/a.mp3" for the text "a.mp3".
            NeedJson.Instance.SetPathList( StartScript.GetUUID(sourceObj),"Source/"+nameInputField.text);
           
        });
        //点击播放按钮
        playButton.onClick.AddListener(() => {
            playButton.interactable = false;
            pauseButton.interactable = true;
            stopButton.interactable = true;

            playButton.transform.localScale = new Vector3(0,0, 0);
            pauseButton.transform.localScale = new Vector3(1, 1, 1);

            // `is_play_btn` marks playback started from this button, which is the condition
            // `LateUpdate` checks to detect the end of a track.
            sourceObj.GetComponent<MusicPlayer>().is_play_btn = true;
            sourceObj.GetComponent<MusicPlayer>().is_onplay = true;
            if (sourceObj.GetComponent<MusicPlayer>().is_onplay)
            {
                sourceObj.GetComponent<MusicPlayer>().play();

                //同步滑动条
                volumeSlider.value = sourceObj.GetComponent<MusicPlayer>().GetVolume();

                // The int cast truncates, so a volume of 0.755 gives 75 and the label shows "75%".
                volumeText.text = ((int)(sourceObj.GetComponent<MusicPlayer>().GetVolume() * 100)).ToString() + "%";
             
                
            }
        });
        ////点击暂停按钮
        pauseButton.onClick.AddListener(() => {

            playButton.interactable = true;
            pauseButton.interactable = false;
            stopButton.interactable = false;

            playButton.transform.localScale = new Vector3(1, 1, 1);
            pauseButton.transform.localScale = new Vector3(0, 0, 0);

            sourceObj.GetComponent<MusicPlayer>().is_play_btn = false;

            // `is_play_btn` is cleared before pausing so `LateUpdate` no longer treats this track
            // as running.
            sourceObj.GetComponent<MusicPlayer>().pause();
            sourceObj.GetComponent<MusicPlayer>().is_onplay = false;
        });
        ////点击停止按钮
        stopButton.onClick.AddListener(() => {
            playButton.interactable = true;
            pauseButton.interactable = true;
            stopButton.interactable = false;
            sourceObj.GetComponent<MusicPlayer>().is_play_btn = false;
            sourceObj.GetComponent<MusicPlayer>().stop();
            sourceObj.GetComponent<MusicPlayer>().is_onplay = false;
        });
       
        //音量滑动条
        volumeSlider.onValueChanged.AddListener(delegate 
        {

            // The slider value is passed straight to `SetVolume`, and the label shows it times
            // 100, truncated.
            sourceObj.GetComponent<MusicPlayer>().SetVolume(volumeSlider.value);
            volumeText.text = ((int)(volumeSlider.value * 100)).ToString() + "%";

        });

        selectButton.onClick.AddListener(() => {
            // Hands this panel's name field to `SelectSpritetUI.SetSound` and empties that panel's
            // `findInputField`.
            SelectSpritetUI.Instance.SetSound(nameInputField);
            SelectSpritetUI.Instance.findInputField.text = null;
        });

        //添加开关其他UI
        HierarchyUI.Instance.ChangeAttributeEvent += new HierarchyUI.ChangeAttributeDeletegate(SetSate);

        //检测是否复制AR模板按钮
        contentButtonObj.SingleClickButtonObjEvent += new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);

        //记录按钮上次状态
        selectButtonshow = selectButton.GetComponent<Button>().interactable;
        // These initial values are the restore baseline used when a non-template object is clicked
        // before any `SetSate` call.
        playButtonShow = playButton.GetComponent<Button>().interactable;
        pauseButtonShow = pauseButton.GetComponent<Button>().interactable;
        volumeSliderShow = volumeSlider.GetComponent<Slider>().interactable;
    }
    /// <summary>
    /// Sets the four controls to `info` and records the result as the saved flags, so a later
    /// non-template click restores `info`. For example, `SetSate(false)`, then a template click,
    /// then another click leaves all four disabled.
    /// </summary>
    private void SetSate(bool info)
    {
        selectButton.GetComponent<Button>().interactable = info;
        selectButtonshow = selectButton.GetComponent<Button>().interactable;

        playButton.GetComponent<Button>().interactable = info;
        playButtonShow = playButton.GetComponent<Button>().interactable;

        pauseButton.GetComponent<Button>().interactable = info;
        pauseButtonShow = pauseButton.GetComponent<Button>().interactable;

        volumeSlider.GetComponent<Slider>().interactable = info;
        volumeSliderShow = volumeSlider.GetComponent<Slider>().interactable;
    }
    /// <summary>
    /// Selecting the template locks the controls after saving their flags; selecting anything else
    /// restores the saved flags. A second template click in a row keeps the flags saved by the
    /// first.
    /// </summary>
    private void SingleClickButtonObj(GameObject go)
    {
        // A null selection changes nothing, neither the controls nor the saved flags.
        if (go == null)
        {
            return;
        }
        if (go.name == "AR模板")/// ar控制台按钮
        {
            if (!isTemplate)
            {
                selectButtonshow = selectButton.GetComponent<Button>().interactable;
                playButtonShow = playButton.GetComponent<Button>().interactable;
                pauseButtonShow = pauseButton.GetComponent<Button>().interactable;
                volumeSliderShow = volumeSlider.GetComponent<Slider>().interactable;
            }
            isTemplate = true;

            selectButton.GetComponent<Button>().interactable = false;

            playButton.GetComponent<Button>().interactable = false;

            pauseButton.GetComponent<Button>().interactable = false;

            volumeSlider.GetComponent<Slider>().interactable = false;
        }
        else
        {
            isTemplate = false;
            selectButton.GetComponent<Button>().interactable = selectButtonshow;

            playButton.GetComponent<Button>().interactable = playButtonShow;

            pauseButton.GetComponent<Button>().interactable = pauseButtonShow;

            volumeSlider.GetComponent<Slider>().interactable = volumeSliderShow;
        }
    }

    /// <summary>
    /// Removing with new delegate instances works because delegate equality compares target and
    /// method, which drops the handlers added in Start so the events no longer call into a
    /// destroyed panel.
    /// </summary>
    private void OnDestroy()
    {
        //添加开关其他UI
        HierarchyUI.Instance.ChangeAttributeEvent -= new HierarchyUI.ChangeAttributeDeletegate(SetSate);

        //检测是否复制AR模板按钮
        contentButtonObj.SingleClickButtonObjEvent -= new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);
    }


    /// <summary>
    /// 其他地方更换音频
    /// </summary>
    public void SetAudio(string url) {
        // Unlike the name field, this path does not change the name field's text or the button
        // states.
        Debug.Log(url);
        sourceObj.GetComponent<MusicPlayer>().load(StringToUTF8(url));
        sourceObj.GetComponent<MusicPlayer>().is_onplay = false;
        // Records the path under the same "Source/" prefix that the name listener uses.
        NeedJson.Instance.SetPathList( StartScript.GetUUID(sourceObj),"Source/"+url);
    }
    //播放完成后自动复位按钮状态
    void LateUpdate() {
        // Nothing is bound until `SetOBJ` runs, so each frame exits early until then.
        if (sourceObj == null)
        {
            return;
        }
        if (sourceObj.GetComponent<MusicPlayer>() != null)
        {
            // Both conditions must hold. Because the block clears `is_play_btn`, it runs once per
            // finished playback rather than every frame.
            if (sourceObj.GetComponent<MusicPlayer>().is_play_btn && sourceObj.GetComponent<MusicPlayer>().mediaPlayer.Control.IsFinished())
            {
                playButton.interactable = true;
                pauseButton.interactable = false;
                stopButton.interactable = false;
                playButton.transform.localScale = new Vector3(1,1, 1);
                pauseButton.transform.localScale = new Vector3(0, 0, 0);
                //完成之后停止
                sourceObj.GetComponent<MusicPlayer>().mediaPlayer.Control.Rewind();

                sourceObj.GetComponent<MusicPlayer>().is_play_btn = false;
                sourceObj.GetComponent<MusicPlayer>().pause();
                sourceObj.GetComponent<MusicPlayer>().is_onplay = false;
            }
          

        }
    }

    #region 创建对象
    /// <summary>
    /// 创建对象
    /// </summary>
    public GameObject Create() {
        // The clone copies the template, including its MusicPlayer fields, which is why `path` is
        // cleared and `is_onplay` is checked next.
        GameObject go = GameObject.Instantiate(createObj);
        // The prefix comes from `GetTable.GetAttribute("sounds")` and the counter is appended, so
        // the first clone ends in "1" and the next in "2".
        go.name = GetTable.GetAttribute("sounds") + (sum++);

        lastCreatedObj = go;
        go.GetComponent<MusicPlayer>().path = string.Empty;
        
        // Plays at once only if the template's copied `is_onplay` flag is set.
        if (go.GetComponent<MusicPlayer>().is_onplay)
        {
            go.GetComponent<MusicPlayer>().play();
        }

        ///文件路径保存
        new GameObject() { name = "model:sounds.mp3" }.transform.SetParent(go.transform);
        //是否需要保存
        new GameObject() { name = "needsave:true" }.transform.SetParent(go.transform);
        //UUID
        new GameObject() { name = "uuid:" + System.Guid.NewGuid().ToString() }.transform.SetParent(go.transform);
        //是否接受服务器
        new GameObject() { name = "synchro:false" }.transform.SetParent(go.transform);


        go.SetActive(true);
        // The clone's renderer and collider are enabled explicitly.
        go.GetComponent<MeshRenderer>().enabled = true;//开启2D背景
        go.GetComponent<BoxCollider>().enabled = true;//开启碰撞体

        // Position and scale are set after reparenting, so they are local to the new parent.
        ParentObj.Instance.SetParent(null, go);
        go.transform.localPosition = Vector3.one;
        //缩放为1
        go.transform.localScale = Vector3.one;

        // Binds the new object. If the name field held text, clearing it to the empty path fires
        // the name listener.
        SetOBJ(go);

        return go;
    }
    #endregion
    #region 当前界面对象
    /// <summary>
    /// 当前界面对象
    /// </summary>
    public void SetOBJ(GameObject go) {
        // Showing the panel comes first so the bound values appear on a visible panel.
        parentGO.SetActive(true);
        sourceObj = go;
        // Assigning text that differs from the current value triggers the name listener set up in
        // Start.
        nameInputField.text =  sourceObj.GetComponent<MusicPlayer>().path;
        if (sourceObj.GetComponent<MusicPlayer>().play_status == -1)
        {
            playButton.interactable = true;
            pauseButton.interactable = false;
            playButton.transform.localScale = new Vector3(1,1, 1);
            pauseButton.transform.localScale = new Vector3(0, 0, 0);
        }
        if (sourceObj.GetComponent<MusicPlayer>().play_status == 0)
        {
            playButton.interactable = false;
            pauseButton.interactable = true;
            playButton.transform.localScale = new Vector3(0, 0, 0);
            pauseButton.transform.localScale = new Vector3(1, 1, 1);
        }
        if (sourceObj.GetComponent<MusicPlayer>().play_status == 1)
        {
            playButton.interactable = true;
            pauseButton.interactable = false;
            playButton.transform.localScale = new Vector3(1, 1, 1);
            pauseButton.transform.localScale = new Vector3(0, 0, 0);
        }
        volumeSlider.value = sourceObj.GetComponent<MusicPlayer>().GetVolume();
        volumeText.text = ((int)(sourceObj.GetComponent<MusicPlayer>().GetVolume() * 100)).ToString() + "%";
    }
    #endregion
    #region 中文变英文
    /// <summary>
    /// 中文变英文
    /// </summary>
    public string StringToUTF8(string s)
    {
        // Encodes to UTF-8 bytes and decodes them back, so for well-formed text the result equals
        // the input.
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
    /// <summary>
    /// 字符串转Unicode码的字符串
    /// </summary>
    /// <param name="s">字符串</param>
    /// <returns></returns>
    public static string StringToUnicode(string s)
    {
        char[] charbuffers = s.ToCharArray();
        byte[] buffer;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < charbuffers.Length; i++)
        {
            buffer = System.Text.Encoding.Unicode.GetBytes(charbuffers[i].ToString());
            sb.Append(String.Format("\\u{0:X2}{1:X2}", buffer[1], buffer[0]));
        }
        return sb.ToString();
    }
    /// <summary>
    /// Unicode转GB2312,输入是一个字符串,返回也是字符串
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string UnicodeToGB(string text)
    {

        // Matches a backslash, 'u' and four word characters. Each match is then read as two hex
        // bytes.
        System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(text, @"\\u([\w]{4})");

        if (mc != null && mc.Count > 0)
        {
            foreach (System.Text.RegularExpressions.Match v in mc)
            {
                string st = v.Value;
                string hex = st.Substring(2);

                byte[] bts = new byte[2];

                int high = Convert.ToInt32(hex.Substring(0, 2), 16);
                int low = Convert.ToInt32(hex.Substring(2), 16);
                bts[0] = (byte)low;
                bts[1] = (byte)high;

                // `Replace` swaps every occurrence of the escape at once, so a repeated escape is
                // already gone when its later match comes up.
                text = text.Replace(st, System.Text.Encoding.Unicode.GetString(bts));
            }
        }
        else
        {
        }
        return text;
    }
    #endregion

}
