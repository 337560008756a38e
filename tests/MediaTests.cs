/*
 * Checks the sound panel, the video edit panel and the mp3 test object through host commands, plus
 * SoundUI's static Unicode helpers. Create calls a panel's Create through the host and finds the
 * new object under ParentObj by the name in the reply; Need reads the project's need.json to see
 * the path or URL recorded for an object's uuid; Shown treats a unit local scale as visible;
 * Marked looks for marker children. The last test uses StoreTests.UntilLog and starts
 * StoreServerFixture itself to check both a failed and a served mp3 load.
 */
using System.IO;
using LitJson;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The sound panel, the video panel with its model and related object, the mp3 test, and
// the rules they rest on (Unicode escapes, URL check, end-of-clip reset).
[Collection("host")]
public class MediaTests
{
    const string S = "Canvas/SoundUI/", V = "Canvas/VideoEditPanel/", P = V + "PlayPanel/";

    // Create through the host; the counters are static, so the name is read from the result.
    static GameObject Create(string panel)
    {
        // The reply is trimmed and its first three characters skipped; the rest is the object
        // name.
        string name = HostApp.Run("call " + panel + ".Create").Trim().Substring(3);
        return HostApp.Find("ParentObj/" + name);
    }

    static T Get<T>(string path) where T : Component
    {
        return HostApp.Find(path).GetComponent<T>();
    }

    static string Need(string key)
    {
        JsonData list = JsonMapper.ToObject(File.ReadAllText(EditProjectUI.btn_path + "need.json"));
        // null when the uuid has no entry.
        return list.ContainsKey(key) ? list[key].ToString() : null;
    }

    static bool Shown(string path)
    {
        // Visible means a scale of exactly one; zero or any other scale counts as hidden.
        return HostApp.Find(path).transform.localScale == Vector3.one;
    }

    static bool Marked(GameObject go, string marker)
    {
        // Markers are children named key:value, matched by exact name.
        return go.transform.Find(marker) != null;
    }

    [Fact]
    public void Sound_CreateNamesAndMarksThenPickingLoadsAndRecords()
    {
        HostApp.Start();
        GameObject a = Create("SoundUI"), b = Create("SoundUI");
        string n = a.name.Substring(GetTable.GetAttribute("sounds").Length);
        // Names are the attribute prefix plus a counter, and the second create takes the next
        // number, e.g. 4 after 3.
        Assert.Equal(GetTable.GetAttribute("sounds") + (int.Parse(n) + 1), b.name);
        Assert.True(Marked(b, "model:sounds.mp3") && Marked(b, "needsave:true") && Marked(b, "synchro:false"));
        string uuid = StartScript.GetUUID(b);
        // 36 characters, the length of a hyphenated GUID string.
        Assert.Equal(36, uuid.Length);
        Assert.NotEqual(uuid, StartScript.GetUUID(a));

        HostApp.Run("click " + S + "SelectButton");
        // Picking beep.wav sets the name field, the player path and a 1000 ms duration.
        HostApp.Run("click Canvas/SelectSpritetUI/List/beep.wav");
        Assert.Equal("beep.wav", Get<InputField>(S + "NameInputField").text);
        MusicPlayer player = b.GetComponent<MusicPlayer>();
        Assert.Equal("beep.wav", player.path);
        Assert.Equal(1000f, player.mediaPlayer.GetallTime());
        // need.json maps the uuid to Source/beep.wav.
        Assert.Equal("Source/beep.wav", Need(uuid));
    }

    [Fact]
    public void Sound_PlayPauseStopAndVolume()
    {
        HostApp.Start();
        MusicPlayer player = Create("SoundUI").GetComponent<MusicPlayer>();
        HostApp.Run("set " + S + "NameInputField beep.wav");
        player.SetVolume(0.756f);
        HostApp.Run("click " + S + "PlayButton");
        Assert.True(Shown(S + "PauseButton") && !Shown(S + "PlayButton"));
        // 0.756 shows as 75%: the percentage is cut off, not rounded up to 76.
        Assert.Equal("75%", Get<Text>(S + "VolumeText").text);
        // The slider holds the exact volume.
        Assert.Equal(0.756f, Get<Slider>(S + "VolumeSlider").value);
        Assert.True(player.mediaPlayer.Control.IsPlaying());
        // play_status is 0 while playing and 1 after pause.
        Assert.Equal(0, player.play_status);

        HostApp.Run("frames 10");
        HostApp.Run("click " + S + "PauseButton");
        float at = player.mediaPlayer.GetCurrentTimeMs();
        HostApp.Run("frames 5");
        // Paused, the position stays put over five frames.
        Assert.Equal(at, player.mediaPlayer.GetCurrentTimeMs());
        Assert.True(Shown(S + "PlayButton") && !Shown(S + "PauseButton"));
        Assert.Equal(1, player.play_status);

        HostApp.Run("click " + S + "PlayButton");
        // The panel hides its stop button at start; its handler still runs from the button.
        Get<Button>(S + "StopButton").onClick.Invoke();
        Assert.False(player.mediaPlayer.Control.IsPlaying());
        // Stop rewinds to 0 and disables its own button.
        Assert.Equal(0f, player.mediaPlayer.GetCurrentTimeMs());
        Assert.False(Get<Button>(S + "StopButton").interactable);

        HostApp.Run("set " + S + "VolumeSlider 0.3");
        Assert.Equal(0.3f, player.GetVolume());
        Assert.Equal("30%", Get<Text>(S + "VolumeText").text);
    }

    [Fact]
    public void Sound_EndOfClipResetsButtonsAndRewinds()
    {
        HostApp.Start();
        MusicPlayer player = Create("SoundUI").GetComponent<MusicPlayer>();
        HostApp.Run("set " + S + "NameInputField chime.wav");
        HostApp.Run("click " + S + "PlayButton");
        // Thirty frames outlast chime.wav, so the end-of-clip handling has run.
        HostApp.Run("frames 30");
        Assert.True(Shown(S + "PlayButton") && Get<Button>(S + "PlayButton").interactable);
        Assert.False(Shown(S + "PauseButton") || Get<Button>(S + "PauseButton").interactable);
        Assert.Equal(0f, player.mediaPlayer.GetCurrentTimeMs());
        Assert.False(player.mediaPlayer.Control.IsPlaying() || player.is_play_btn || player.is_onplay);
    }

    [Fact]
    public void Sound_TemplateEntryLocksThePanelOthersRestoreIt()
    {
        HostApp.Start();
        Create("SoundUI");
        string entries = "Canvas/HierarchyUI/Content/";
        // Entries other than AR模板 leave the panel usable.
        HostApp.Run("click " + entries + "图片/Lock/Image");
        Assert.True(Get<Button>(S + "SelectButton").interactable);
        HostApp.Run("click " + entries + "AR模板");
        foreach (string c in new[] { "SelectButton", "PlayButton", "PauseButton", "VolumeSlider" })
        {
            // The template entry locks every control of the panel.
            Assert.False(Get<Selectable>(S + c).interactable);
        }
        HostApp.Run("click " + entries + "图片");
        Assert.True(Get<Button>(S + "SelectButton").interactable);
    }

    [Fact]
    public void Sound_UnicodeEscapesBothWays()
    {
        Assert.Equal("\\u97F3\\u9891\\u0041", SoundUI.StringToUnicode("音频A"));
        // Text around the escapes passes through, so .wav stays.
        Assert.Equal("音频A.wav", SoundUI.UnicodeToGB("\\u97F3\\u9891\\u0041.wav"));
        Assert.Equal("鼓声", SoundUI.UnicodeToGB(SoundUI.StringToUnicode("鼓声")));
        // Text without escapes comes back as it is.
        Assert.Equal("beep.wav", SoundUI.UnicodeToGB("beep.wav"));
    }

    [Fact]
    public void Video_CreateGivesIdMarkersAndName()
    {
        HostApp.Start();
        GameObject v = Create("VideoEditPanel");
        VideoModel model = v.GetComponent<VideoModel>();
        Assert.StartsWith(GetTable.GetAttribute("video"), v.name);
        // The model's id is the object's uuid.
        Assert.Equal(model.id, StartScript.GetUUID(v));
        Assert.True(Marked(v, "model:VideoObject.avi") && Marked(v, "needsave:true") && Marked(v, "synchro:false"));
        Assert.True(v.GetComponent<MeshRenderer>().enabled && v.GetComponent<MeshCollider>().enabled);
        Assert.Same(v, VideoEditPanel.Instance.videoObject);
        // Each create gets a new id.
        Assert.NotEqual(model.id, Create("VideoEditPanel").GetComponent<VideoModel>().id);
    }

    [Fact]
    public void Video_TypedUrlLoadsAndIsRecordedNonUrlReverts()
    {
        HostApp.Start();
        GameObject v = Create("VideoEditPanel");
        string url = "http://127.0.0.1:8765/video/clip.mp4";
        HostApp.Run("set " + V + "Input_Path " + url);
        Assert.Equal(url, v.GetComponent<VideoModel>().url);
        Assert.Equal(url, Need(StartScript.GetUUID(v)));
        HostApp.Run("set " + V + "Input_Path notaurl");
        // A non-URL entry is rejected: field, model and record all keep the last valid URL.
        Assert.Equal(url, Get<InputField>(V + "Input_Path").text);
        Assert.Equal(url, v.GetComponent<VideoModel>().url);
        Assert.Equal(url, Need(StartScript.GetUUID(v)));
    }

    [Fact]
    public void Video_PickPlayLocksPauseStopClosesAndUnlocks()
    {
        HostApp.Start();
        GameObject v = Create("VideoEditPanel");
        HostApp.Run("click " + V + "AddVideoButton");
        HostApp.Run("click Canvas/SelectSpritetUI/List/clip.avi");
        string file = EditProjectUI.btn_path + "Avi/clip.avi";
        // Picked files record the full project path.
        Assert.Equal(file, Get<InputField>(V + "Input_Path").text);
        Assert.Equal(file, Need(StartScript.GetUUID(v)));

        MediaPlayer player = v.transform.Find("MediaPlayer").GetComponent<MediaPlayer>();
        HostApp.Run("click " + P + "Toggle_Play");
        // Playing binds the media player to v's mesh renderer.
        Assert.Same(v.GetComponent<MeshRenderer>(), player.GetComponent<ApplyToMesh>()._mesh);
        Assert.True(player.Control.IsPlaying());
        string[] locked = { "Input_Path", "Dropdown_Shape", "Toggle_Loop", "Trigger/Toggle_Auto", "Trigger/Toggle_ToObject", "Input_ObjectID" };
        foreach (string c in locked)
        {
            // Every setting field is locked while the video plays.
            Assert.False(Get<Selectable>(V + c).interactable);
        }

        HostApp.Run("click " + P + "Toggle_Pause");
        Assert.False(player.Control.IsPlaying());
        Assert.True(v.GetComponent<VideoModel>().isPause);

        HostApp.Run("click " + P + "StopToggle");
        HostApp.Run("frames 6");
        Assert.Null(player.GetComponent<ApplyToMesh>()._mesh);
        Assert.False(VideoEditPanel.Instance.isOpen || v.GetComponent<VideoModel>().isOpen);
        Assert.Equal(-1f, player.GetallTime());
        // After six frames the stop has closed the video, unbound the mesh and reset the duration
        // to -1; settings unlock, but the object id field stays locked, as it only opens under
        // ToObject.
        Assert.True(Get<InputField>(V + "Input_Path").interactable && Get<Dropdown>(V + "Dropdown_Shape").interactable);
        Assert.False(Get<InputField>(V + "Input_ObjectID").interactable);
    }

    [Fact]
    public void Video_ShapeDropdownSwapsMeshAndCollider()
    {
        HostApp.Start();
        GameObject v = Create("VideoEditPanel");
        foreach (string shape in new[] { "Sphere", "Cube", "Plane" })
        {
            HostApp.Run("set " + V + "Dropdown_Shape " + shape);
            // Each shape swaps the rendered mesh, the collider mesh and the model's shape
            // together.
            Assert.Equal(shape, v.GetComponent<MeshFilter>().mesh.name);
            Assert.Equal(shape, v.GetComponent<MeshCollider>().sharedMesh.name);
            Assert.Equal(shape, v.GetComponent<VideoModel>().shape.ToString());
        }
    }

    [Fact]
    public void Video_TriggersAndSetOBJRestoresThePanel()
    {
        HostApp.Start();
        GameObject a = Create("VideoEditPanel");
        VideoModel model = a.GetComponent<VideoModel>();
        HostApp.Run("set " + V + "Dropdown_Shape Cube");
        HostApp.Run("click " + V + "Trigger/Toggle_ToObject");
        Assert.Equal(VideoTriggerType.ToObject, model.trigger);
        Assert.True(Get<InputField>(V + "Input_ObjectID").interactable);
        HostApp.Run("set " + V + "Input_ObjectID cube1");
        Assert.Equal("cube1", model.relationObjectID);
        HostApp.Run("click " + V + "Toggle_Loop");

        Create("VideoEditPanel");
        // A new video resets the panel to defaults for its own object.
        Assert.Equal(0, Get<Dropdown>(V + "Dropdown_Shape").value);
        Assert.True(Get<Toggle>(V + "Trigger/Toggle_Auto").isOn);
        Assert.False(Get<InputField>(V + "Input_ObjectID").interactable);

        EditProjectUI.is_ar = true;
        try
        {
            HostApp.Run("call VideoEditPanel.SetOBJ ParentObj/" + a.name);
        }
        finally
        {
            // Reset in finally so a throwing SetOBJ does not leave later tests in AR mode.
            EditProjectUI.is_ar = false;
        }
        // Value 2 is Cube here, restored from a's model.
        Assert.Equal(2, Get<Dropdown>(V + "Dropdown_Shape").value);
        Assert.True(Get<Toggle>(V + "Trigger/Toggle_ToObject").isOn);
        Assert.Equal("cube1", Get<InputField>(V + "Input_ObjectID").text);
        Assert.True(Get<Toggle>(V + "Toggle_Loop").isOn);
        // AR projects hide shape and loop.
        Assert.False(HostApp.Find(V + "Dropdown_Shape").activeSelf || HostApp.Find(V + "Toggle_Loop").activeSelf);
        Assert.Same(a, VideoEditPanel.Instance.videoObject);
    }

    [Fact]
    public void Video_EndOfClipRewindsAndPauses()
    {
        HostApp.Start();
        GameObject v = Create("VideoEditPanel");
        HostApp.Run("call VideoEditPanel.SetUrl " + EditProjectUI.btn_path + "Avi/clip.avi");
        HostApp.Run("click " + P + "Toggle_Play");
        MediaPlayer player = v.transform.Find("MediaPlayer").GetComponent<MediaPlayer>();
        // clip.avi lasts 2000 ms; 105 frames run past its end.
        Assert.Equal(2000f, player.GetallTime());
        HostApp.Run("frames 105");
        Assert.Equal(0f, player.GetCurrentTimeMs());
        Assert.False(player.Control.IsPlaying());
        Assert.True(Get<Toggle>(P + "Toggle_Pause").isOn && !Get<Toggle>(P + "Toggle_Play").isOn);
        Assert.True(v.GetComponent<VideoModel>().isPause);
    }

    [Fact]
    public void RelatedObject_ClickStartsVideoOnlyForItsIdUnderToObject()
    {
        HostApp.Start();
        GameObject v = Create("VideoEditPanel");
        HostApp.Run("call VideoEditPanel.SetUrl " + EditProjectUI.btn_path + "Avi/clip.avi");
        HostApp.Run("click " + V + "Trigger/Toggle_ToObject");
        HostApp.Run("set " + V + "Input_ObjectID other");
        // The object under (679, 540) answers to cube1, so with other typed the press leaves the
        // video closed.
        HostApp.Run("mouse 679 540 down");
        Assert.False(VideoEditPanel.Instance.isOpen);
        HostApp.Run("mouse 679 540 up");
        HostApp.Run("set " + V + "Input_ObjectID cube1");
        HostApp.Run("mouse 679 540 down");
        // With the matching id the same press opens and plays the video.
        Assert.True(VideoEditPanel.Instance.isOpen && Get<Toggle>(P + "Toggle_Play").isOn);
        Assert.True(v.transform.Find("MediaPlayer").GetComponent<MediaPlayer>().Control.IsPlaying());
    }

    [Fact]
    public void TestMp3_OpensTheServersMp3PlayPauseStopDriveItsPlayer()
    {
        HostApp.Start();
        MediaPlayer player = Get<MediaPlayer>("TestMp3/Player");
        // No server runs yet, so the load fails and is_result stays false.
        Assert.Contains("Loading failed: Connection refused", StoreTests.UntilLog("call Test_mp3.enabled true", "Loading failed"));
        Assert.False(player.is_result);

        // A fresh start clears the failed state before the served attempt.
        HostApp.Start();
        player = Get<MediaPlayer>("TestMp3/Player");
        using (new StoreServerFixture())
        {
            // The server runs only for the load, which logs the 4000 ms duration on its own line.
            Assert.Contains("\n4000\n", StoreTests.UntilLog("call Test_mp3.enabled true", "4000").Replace("\r", ""));
        }
        Assert.True(player.Control.IsPlaying());
        HostApp.Run("call Test_mp3.onPause");
        float at = player.GetCurrentTimeMs();
        HostApp.Run("frames 3");
        // Paused, the position stays put over three frames; onPlay then moves it on.
        Assert.Equal(at, player.GetCurrentTimeMs());
        HostApp.Run("call Test_mp3.onPlay");
        Assert.True(player.GetCurrentTimeMs() > at);
        HostApp.Run("call Test_mp3.onStop");
        // Stop deactivates the player object as well as stopping it.
        Assert.False(player.gameObject.activeSelf || player.Control.IsPlaying());
    }

}
