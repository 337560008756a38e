using System.Collections.Generic;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sound and video panels, their templates, the "VideoManager" prefab of shape meshes,
/// an object that starts the video when clicked, and the mp3 test player.
/// </summary>
public static partial class Scene
{
    static void Build_07_Media()
    {
        // Sound panel.
        string s = "Canvas/SoundUI";
        foreach (string b in new[] { "PlayButton", "PauseButton", "StopButton", "SelectButton" })
        {
            Add<Button>(s + "/" + b);
        }
        Text(s + "/NameInputField/Text", "");
        Add<InputField>(s + "/NameInputField");
        Add<Slider>(s + "/VolumeSlider");
        Text(s + "/VolumeText", "100%");
        Add<SoundUI>(s);

        // Hidden sound template: a 2D icon with a collider, playing through its own player.
        GameObject sound = Make("ParentObjcopy/sounds.mp3", typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider), typeof(MediaPlayer));
        sound.GetComponent<MeshRenderer>().enabled = false;
        sound.GetComponent<BoxCollider>().enabled = false;
        sound.AddComponent<MusicPlayer>().mediaPlayer = sound.GetComponent<MediaPlayer>();

        // Shape meshes, loaded by name ("VideoManager") through AssetBundleManager.
        GameObject manager = new GameObject("VideoManager");
        VideoManager vm = manager.AddComponent<VideoManager>();
        vm.planeObject = ShapeObject(manager, "Plane", new Vector3(1, 1, 0.01f));
        vm.sphereObject = ShapeObject(manager, "Sphere", Vector3.one);
        vm.cubeObject = ShapeObject(manager, "Cube", Vector3.one);
        Engine.MakeAsset(manager);
        Resources.RegisterPrefab("Prefabs/VideoManager", manager);

        // Hidden video template: a plane with its player child.
        GameObject video = Make("ParentObjcopy/VideoObject.avi", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
        video.GetComponent<MeshFilter>().mesh = vm.planeObject.GetComponent<MeshFilter>().mesh;
        video.GetComponent<MeshCollider>().sharedMesh = vm.planeObject.GetComponent<MeshCollider>().sharedMesh;
        video.GetComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
        video.GetComponent<MeshRenderer>().enabled = false;
        video.GetComponent<MeshCollider>().enabled = false;
        Make("ParentObjcopy/VideoObject.avi/MediaPlayer", typeof(MediaPlayer), typeof(ApplyToMesh));
        video.AddComponent<VideoModel>();

        // Video panel. Play, pause and the visible stop share a group; PlayPanel/Toggle_Stop is the
        // old stop the panel hides.
        string v = "Canvas/VideoEditPanel";
        Add<Button>(v + "/AddVideoButton");
        Add<InputField>(v + "/InputField_PathOrUrl");
        ToggleGroup group = Add<ToggleGroup>(v + "/PlayPanel");
        Toggle play = Add<Toggle>(v + "/PlayPanel/Toggle_Play");
        Toggle pause = Add<Toggle>(v + "/PlayPanel/Toggle_Pause");
        Toggle stop = Add<Toggle>(v + "/PlayPanel/StopToggle");
        play.group = pause.group = stop.group = group;
        stop.isOn = true;
        Add<Toggle>(v + "/PlayPanel/Toggle_Stop");
        Add<Slider>(v + "/PlayPanel/Slider");
        Text(v + "/Input_Path/Text", "");
        InputField path = Add<InputField>(v + "/Input_Path");
        Dropdown shape = Add<Dropdown>(v + "/Dropdown_Shape");
        shape.captionText = Text(v + "/Dropdown_Shape/Label", "");
        shape.AddOptions(new List<string> { "Plane", "Sphere", "Cube" });
        Toggle loop = Add<Toggle>(v + "/Toggle_Loop");
        ToggleGroup triggers = Add<ToggleGroup>(v + "/Trigger");
        Toggle auto = Add<Toggle>(v + "/Trigger/Toggle_Auto");
        Toggle toObject = Add<Toggle>(v + "/Trigger/Toggle_ToObject");
        auto.group = toObject.group = triggers;
        auto.isOn = true;
        Text(v + "/Input_ObjectID/Text", "");
        InputField objectID = Add<InputField>(v + "/Input_ObjectID");
        Text tex = Text(v + "/Tex", "");
        tex.gameObject.AddComponent<DOTweenAnimation>();

        VideoEditPanel panel = Add<VideoEditPanel>(v);
        panel.input_path = path;
        panel.dropDown_shape = shape;
        panel.toggle_loop = loop;
        panel.trigger_auto = auto;
        panel.trigger_toObject = toObject;
        panel.input_objectID = objectID;
        panel.toggle_stop = stop;
        panel.tex = tex;
        play.onValueChanged.AddPersistentListener(panel.Video_Play);
        pause.onValueChanged.AddPersistentListener(panel.Video_Pause);
        stop.onValueChanged.AddPersistentListener(panel.Video_Stop);
        auto.onValueChanged.AddPersistentListener(panel.Trigger_Auto);
        toObject.onValueChanged.AddPersistentListener(panel.Trigger_ToObject);
        shape.onValueChanged.AddPersistentListener(panel.DropdownShape);
        loop.onValueChanged.AddPersistentListener(panel.Video_Loop);
        objectID.onValueChanged.AddPersistentListener(panel.InputObjectIDChange);

        // An object of the scene that starts the video when clicked (seen at screen 679, 540).
        GameObject related = Make("RelatedCube", typeof(BoxCollider));
        related.transform.position = new Vector3(-3, 1, 0);
        related.AddComponent<RelationObject>().object_id = "cube1";

        // The mp3 test: off until switched on (it logs every frame).
        MediaPlayer player = Add<MediaPlayer>("TestMp3/Player");
        Test_mp3 test = Add<Test_mp3>("TestMp3");
        test.go = player;
        test.enabled = false;
    }

    // A child of the shape holder ("PlaneObject", …) with its mesh (named after the shape) and collider.
    static GameObject ShapeObject(GameObject parent, string name, Vector3 size)
    {
        GameObject go = new GameObject(name + "Object", typeof(MeshFilter), typeof(MeshCollider));
        go.transform.SetParent(parent.transform, false);
        Mesh mesh = new Mesh { name = name, bounds = new Bounds(Vector3.zero, size) };
        go.GetComponent<MeshFilter>().mesh = mesh;
        go.GetComponent<MeshCollider>().sharedMesh = mesh;
        return go;
    }
}
