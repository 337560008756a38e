using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The colour window, the material editor (CompileUI) with a model, the light editor with
/// three lights and their gizmos, the 3D text panel with its template, the highlight camera.
/// </summary>
public static partial class Scene
{
    static void Build_06_Colour()
    {
        // Colour window (closed): HSV and material sliders, each with its "v1" field; RGBA fields
        // and the preview are inspector fields; the palette shows the material's colour.
        string w = "Canvas/ColorWindow";
        foreach (string b in new[] { "B (2)", "B (3)", "B (5)", "B (6)" })
        {
            Text(w + "/" + b, b);
        }
        foreach (string s in new[] { "Slider_S", "Slider_B", "Slider_red", "Slider_green", "Slider_blue", "Slider_solid", "Slider_bright" })
        {
            Text(w + "/" + s + "/v1/Text", "");
            Add<InputField>(w + "/" + s + "/v1");
            Add<Slider>(w + "/" + s);
        }
        Add<Image>(w + "/Palette/Image");
        Add<InputField>(w + "/Palette/InputField");
        Add<Palette>(w + "/Palette");
        ColorWindow cw = Make(w).AddComponent<ColorWindow>();
        cw.input_R = Add<InputField>(w + "/R");
        cw.input_G = Add<InputField>(w + "/G");
        cw.input_B = Add<InputField>(w + "/B");
        cw.input_A = Add<InputField>(w + "/A");
        cw.previewImage = Add<Image>(w + "/Preview");
        Add<Button>(w + "/ConfirmButton").onClick.AddPersistentListener(cw.Confirm);
        Add<Button>(w + "/CancelButton").onClick.AddPersistentListener(cw.Cancel);
        Make(w).SetActive(false);

        // Camera child that the highlight renderer goes on.
        Make("ForwardCamera/Camera_transform");
        Add<Hitinfo>("Hitinfo");
        Add<ProjectUI>("ProjectUI");

        // Material editor: rows from "item", one "AttributeToggle" button per material.
        string c = "Canvas/CompileUI";
        Add<Button>(c + "/Mask/Grid/item");
        Text(c + "/Mask/Grid/item/lev", "");
        Text(c + "/Mask/Grid/item/name", "");
        Make(c + "/Mask/Grid/item/rota");
        Make(c + "/Mask/Grid/item").SetActive(false);
        Add<Image>(c + "/Mask/Grid/AttributeToggle");
        Add<Button>(c + "/Mask/Grid/AttributeToggle");
        Text(c + "/Mask/Grid/AttributeToggle/Label", "");
        Make(c + "/Mask/Grid/AttributeToggle").SetActive(false);
        Add<Button>(c + "/MaterialButton");
        Add<RawImage>(c + "/MaterialButton/Image");
        Add<Toggle>(c + "/Toggle");
        Add<Image>(c + "/ColorButton");
        Add<Button>(c + "/ColorButton");
        Add<Image>(c + "/ColorButton/ABack/Image");
        // Inspector: the model whose visibility the lock sets until another is selected.
        Add<CompileUI>(c).showGameobj = Add<ShowGameobj>("Car");

        // A car: the body mesh (two materials), a wheel, a seat in a frame, a bolt two levels
        // further down, the drawn outline (layer 11, skipped) and its synchro marker.
        ColourModel("Car", "Body", "Glass");
        ColourModel("Car/Wheel", "Rubber");
        Make("Car/Frame/Seat");
        ColourModel("Car/Frame/Seat", "Leather");
        ColourModel("Car/Frame/Inner/Deep/Bolt", "Steel");
        ColourModel("Car/DrawLine", "Line").layer = 11;
        Make("Car/synchro:true").SetActive(false);

        // Light editor panel.
        string l = "Canvas/MainLightUI/Panel/Grid/";
        Add<Image>(l + "ColorText/ColorButton");
        Add<Button>(l + "ColorText/ColorButton");
        Add<Image>(l + "ColorText/ColorButton/ABack/Image");
        ColourDropdown(l + "TypeText/TypeDropdown", "方向光", "点光", "聚光");
        Add<InputField>(l + "RangeText/InputField");
        ColourRow(l + "SpotAngleText/SpotAngle");
        ColourRow(l + "IntensityText/Intensity");
        ColourRow(l + "BounceIntensityText/BounceIntensity");
        ColourRow(l + "ShadowsType/StrengthText/Strength");
        ColourRow(l + "ShadowsType/BiasText/Bias");
        ColourRow(l + "ShadowsType/NormalBiasText/NormalBias");
        ColourRow(l + "ShadowsType/NearPlaneText/NearPlane");
        ColourDropdown(l + "ShadowTypeText/ShadowTypeDropdown", "无阴影", "硬阴影", "软阴影");
        Add<MainLightUI>("Canvas/MainLightUI");

        // Lights: the light, then its gizmos (range sphere, spot cone, move handle, one icon per type).
        ColourLight("Lights/Sun", LightType.Directional);
        ColourLight("Lights/Lamp", LightType.Point);
        ColourLight("Lights/Spot", LightType.Spot);

        // 3D text panel and its template under the template copy root.
        string t = "Canvas/Text3DUI";
        Add<Button>(t + "/ColseButton");
        Add<InputField>(t + "/ContentInputField");
        Add<InputField>(t + "/SizeInputField");
        ColourDropdown(t + "/FontStyleDropdown", "Normal", "Bold", "Italic", "BoldAndItalic");
        Add<Image>(t + "/ColorButton");
        Add<Button>(t + "/ColorButton");
        Add<Image>(t + "/ColorButton/Image");
        GameObject text = Make("ParentObjcopy/3dtext.txt", typeof(TextMesh), typeof(MeshRenderer), typeof(BoxCollider));
        text.GetComponent<TextMesh>().text = "3D文字";
        text.GetComponent<TextMesh>().fontSize = 30;
        text.GetComponent<MeshRenderer>().enabled = false;
        text.GetComponent<BoxCollider>().enabled = false;
        Add<Text3DUI>(t);

        // A text element of the page editor, which keeps its colour in its record; its colour
        // button opens the window on the Text.
        Text label = Text("Canvas/TextEdit/Item/Text", "Hello");
        label.color = Color.black;
        Add<EditObj>("Canvas/TextEdit/Item");
        Add<Button>("Canvas/TextEdit/ColorButton").onClick.AddPersistentListener(() => cw.Open(label));
    }

    // A mesh object whose renderer holds one Standard material per name (pale grey, a texture each).
    static GameObject ColourModel(string path, params string[] mats)
    {
        GameObject go = Make(path, typeof(MeshFilter), typeof(MeshRenderer));
        var list = new List<Material>();
        foreach (string m in mats)
        {
            Material mat = new Material(Shader.Find("Standard"));
            mat.name = m;
            mat.color = new Color(0.8f, 0.6f, 0.4f, 1f);
            mat.mainTexture = new Texture2D(2, 2) { name = m.ToLower() + ".png" };
            list.Add(mat);
        }
        go.GetComponent<MeshRenderer>().sharedMaterials = list.ToArray();
        return go;
    }

    static void ColourRow(string path)
    {
        Add<Slider>(path + "Slider");
        Add<InputField>(path + "InputField");
    }

    static Dropdown ColourDropdown(string path, params string[] options)
    {
        Dropdown d = Add<Dropdown>(path);
        d.captionText = Text(path + "/Label", "");
        d.AddOptions(new List<string>(options));
        return d;
    }

    static void ColourLight(string path, LightType type)
    {
        Light light = Add<Light>(path + "/LightObj");
        light.type = type;
        light.color = new Color(1f, 0.9f, 0.8f, 1f);
        foreach (string g in new[] { "RangeSphere", "SpotCone", "MoveHandle", "DirectionalIcon", "PointIcon", "SpotIcon" })
        {
            Make(path + "/" + g).SetActive(false);
        }
    }
}
