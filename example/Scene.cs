using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scene the host builds: HostApp.Start calls every static Build* method in name order, one file
/// per area (Scene.Area.cs). This file holds the helpers, the Canvas, the EventSystem, the camera and
/// what the loader, show/hide, gridlines, model list and message box scripts need.
/// </summary>
public static partial class Scene
{
    // Objects kept by DontDestroyOnLoad while a scene load builds anew: Make does not reuse them.
    internal static GameObject[] kept = new GameObject[0];

    /// <summary>The object at the slash path (inactive ones too), made with its parents when missing; under "Canvas" with a RectTransform.</summary>
    public static GameObject Make(string path, params Type[] components)
    {
        string[] parts = path.Trim('/').Split('/');
        bool ui = parts[0] == "Canvas";
        Transform parent = null;
        GameObject go = null;
        foreach (string part in parts)
        {
            go = null;
            if (parent == null)
            {
                foreach (GameObject root in Engine.RootObjects())
                {
                    if (root.name == part && Array.IndexOf(kept, root) < 0)
                    {
                        go = root;
                        break;
                    }
                }
            }
            else
            {
                Transform t = parent.Find(part);
                go = t == null ? null : t.gameObject;
            }
            if (go == null)
            {
                go = ui ? new GameObject(part, typeof(RectTransform)) : new GameObject(part);
                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
            }
            parent = go.transform;
        }
        foreach (Type c in components)
        {
            go.AddComponent(c);
        }
        return go;
    }

    public static T Add<T>(string path) where T : Component
    {
        return Make(path).AddComponent<T>();
    }

    public static Text Text(string path, string label)
    {
        Text text = Add<Text>(path);
        text.text = label;
        return text;
    }

    /// <summary>Sets a UI object's anchored position and size (anchors and pivot at the centre).</summary>
    public static RectTransform Rect(string path, float x, float y, float w, float h)
    {
        RectTransform rt = (RectTransform)Make(path).transform;
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(w, h);
        return rt;
    }

    static void Build_00_Host()
    {
        RectTransform canvas = (RectTransform)Make("Canvas").transform;
        canvas.position = new Vector3(960, 540, 0);
        canvas.sizeDelta = new Vector2(1920, 1080);
        Add<EventSystem>("EventSystem");
        Camera cam = Add<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 1, -10);
    }

    static void Build_02_Foundation()
    {
        GameObject cube = Make("Cube", typeof(MeshFilter), typeof(MeshRenderer));
        Make("Cube/Top");
        Engine.MakeAsset(cube);
        Resources.RegisterPrefab("Prefabs/Cube", cube);

        // Models that the global hide event shows and hides.
        Add<ShowGameobj>("ARModels/Model1");
        Add<ShowGameobj>("ARModels/Model2");

        // Recognition planes holding a 512×256 and a 256×512 texture.
        Plane("ImageTarget/Wide", 512, 256);
        Plane("ImageTarget/Tall", 256, 512);

        // An image on the AR panel and the outline that follows the selected one.
        Rect("Canvas/ARUI", 0, 0, 1920, 1080);
        Add<Image>("Canvas/ARUI/Image");
        Rect("Canvas/ARUI/Image", -200, 100, 100, 40);
        Add<Image>("Canvas/Gridlines").raycastTarget = false;
        Add<GridlinesImage>("Canvas/Gridlines");

        // A list area whose drag image takes raycasts while the wheel turns over it; a hover tracker.
        Add<Image>("Canvas/DragArea");
        Rect("Canvas/DragArea", 600, 300, 200, 200);
        Add<OnDrag>("Canvas/DragArea").dragImage = Add<Image>("Canvas/DragArea/DragImage");
        Add<Image>("Canvas/HoverArea");
        Rect("Canvas/HoverArea", 600, -300, 200, 100);
        Add<OnDrag3>("Canvas/HoverArea");

        // Animation panel: one row per Animator parameter, from the PrefabObj row.
        Make("Canvas/FbxUI/Mask/Grid/PrefabObj");
        Text("Canvas/FbxUI/Mask/Grid/PrefabObj/Text", "0");
        Text("Canvas/FbxUI/Mask/Grid/PrefabObj/NameText", "");
        Add<Button>("Canvas/FbxUI/Mask/Grid/PrefabObj/PlayButton");
        Add<Button>("Canvas/FbxUI/Mask/Grid/PrefabObj/PauseButton");
        Make("Canvas/FbxUI/Mask/Grid/PrefabObj").SetActive(false);
        Add<FbxUI>("Canvas/FbxUI");
        Add<Animator>("Robot").parameters = new[]
        {
            new AnimatorControllerParameter { name = "Walk" }, new AnimatorControllerParameter { name = "Jump" }
        };

        // Message box: a mask and the box with its text and two buttons.
        Add<RawImage>("Canvas/MessageBox/RawImage").gameObject.SetActive(false);
        Text("Canvas/MessageBox/com_messagebox/Text", "");
        Add<Button>("Canvas/MessageBox/com_messagebox/confirm");
        Add<Button>("Canvas/MessageBox/com_messagebox/cancel");
        Make("Canvas/MessageBox/com_messagebox").transform.localScale = Vector3.zero;
        Add<com_messagebox>("Canvas/MessageBox");

        // A slider filled by a coroutine.
        Add<myloopupdate_ui>("LoopUpdate").slider = Add<Slider>("Canvas/LoopSlider").gameObject;

        // The move gizmo of the selected model.
        transfromControl control = Add<transfromControl>("TransformControl");
        control.mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        control.transfrom_obj = Make("MoveGizmo");
        control.target_obj = Make("ARModels/Model1");
    }

    static void Plane(string path, int width, int height)
    {
        MeshRenderer renderer = Add<MeshRenderer>(path);
        renderer.material.mainTexture = new Texture2D(width, height);
        Make(path).AddComponent<IdentifyScript>();
    }
}
