/*
 * These tests drive the colour window, the material, light and 3D text editors, and the highlight
 * helper through HostApp, then check the scene objects those write. Start also clears
 * HighLight.all, so each test sees only its own highlights. Colour values typed into the window
 * reach lights, 3D text and UI Text only after some frames, so those tests run frames before
 * checking the target. Cancel and Confirm are checked for what they keep and what they put back,
 * on materials and lights alike.
 */
using System.IO;
using HighlightingSystem;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using VelleLix;
using Xunit;

// The colour window, the material editor (CompileUI), the light editor (MainLightUI), the
// 3D text panel and the highlight, driven through the host.
[Collection("host")]
public class ColourTests
{
    /// <summary>
    /// Path prefixes: W is the colour window and L is the light editor's grid of rows.
    /// </summary>
    const string W = "Canvas/ColorWindow/";
    const string L = "Canvas/MainLightUI/Panel/Grid/";

    static string Run(string line)
    {
        return HostApp.Run(line);
    }

    static T Get<T>(string path) where T : Component
    {
        return HostApp.Find(path).GetComponent<T>();
    }

    static string Field(string name)
    {
        return Get<InputField>(W + name).text;
    }

    static bool WindowOpen()
    {
        return HostApp.Find("Canvas/ColorWindow").activeSelf;
    }

    /// <summary>
    /// Assert.Same on this result, further down, needs the renderer to give back the same Material
    /// instance on each call.
    /// </summary>
    static Material CarMat(string path = "Car", int i = 0)
    {
        return HostApp.Find(path).GetComponent<MeshRenderer>().materials[i];
    }

    static Light Lamp(string name)
    {
        return Get<Light>("Lights/" + name + "/LightObj");
    }

    static void Start()
    {
        HostApp.Start();
        // Clearing HighLight.all here lets the highlight assertions see only this test's entries.
        HighLight.all.Clear();
    }

    // Opens the colour window on the car's first material through the material editor.
    static void OpenOnCar()
    {
        // SetOBJ makes the car the material editor's target. Its colour button then opens the
        // window on the car's first material.
        Run("call CompileUI.SetOBJ Car");
        Run("click Canvas/CompileUI/ColorButton");
    }

    [Fact]
    public void ColourWindowLoadsTextLightMaterialAndUiText()
    {
        Start();
        // A new 3D text opens the window on white, 255 in each field. The B (2) object and the
        // brightness slider are hidden for this target.
        Run("call Text3DUI.Create");
        Run("click Canvas/Text3DUI/ColorButton");
        Assert.True(WindowOpen());
        Assert.Equal(new[] { "255", "255", "255", "255" }, new[] { Field("R"), Field("G"), Field("B"), Field("A") });
        Assert.False(HostApp.Find(W + "B (2)").activeSelf);
        Assert.False(HostApp.Find(W + "Slider_bright").activeSelf);

        // For the lamp, typString is light.
        Run("call MainLightUI.SetOBJ Lights/Lamp");
        Run("click " + L + "ColorText/ColorButton");
        Assert.Equal("light", ColorWindow.Instance.typString);
        Assert.Equal(0.2f, Get<Slider>(W + "Slider_S").value, 2);
        Assert.Equal("204", Field("B"));

        OpenOnCar();
        // The car's first material is 204,153,102,255, which is CC9966FF in hex. Brightness is the
        // largest channel, 204/255 = 0.8. Slider_solid shows the material's glossiness, 0.5.
        Assert.Equal(new[] { "204", "153", "102", "255" }, new[] { Field("R"), Field("G"), Field("B"), Field("A") });
        Assert.Equal(0.5f, Get<Slider>(W + "Slider_solid").value);
        Assert.Equal("CC9966FF", Get<InputField>(W + "Palette/InputField").text);
        Assert.Equal(0.8f, Get<Slider>(W + "Slider_B").value, 3);

        // A UI Text: Open targets it, typing colours it and its EditObj record.
        Run("click Canvas/TextEdit/ColorButton");
        // Each set changes one channel. After the frames, the Text's alpha is 200/255 and the
        // EditObj record holds the four bytes.
        foreach (string f in new[] { "R 255", "G 128", "B 0", "A 200" })
        {
            Run("set " + W + f);
        }
        // Typed colour reaches the target only after some frames, so six are run before checking.
        Run("frames 6");
        Assert.Equal(200 / 255f, Get<Text>("Canvas/TextEdit/Item/Text").color.a);
        DataModel data = Get<EditObj>("Canvas/TextEdit/Item").dataModel;
        Assert.Equal(new byte[] { 255, 128, 0, 200 }, new[] { data.color_r, data.color_g, data.color_b, data.color_a });
    }

    [Fact]
    public void OpenShowsTheTextColourAndCancelRestoresItsOwnSwatch()
    {
        Start();
        // A fresh window on a UI Text: its colour in the fields, nothing throws.
        Run("click Canvas/TextEdit/ColorButton");
        Assert.Equal(new[] { "0", "0", "0", "255" }, new[] { Field("R"), Field("G"), Field("B"), Field("A") });
        Assert.DoesNotContain("Error", Run("frames 6"));
        // The light, then a 3D text: Cancel repaints the 3D text's swatch, not the light's.
        Run("call MainLightUI.SetOBJ Lights/Lamp");
        Run("click " + L + "ColorText/ColorButton");
        // Confirm ends the light's session before the 3D text opens its own.
        Run("click " + W + "ConfirmButton");
        Run("call Text3DUI.Create");
        Run("click Canvas/Text3DUI/ColorButton");
        Run("click " + W + "CancelButton");
        // Cancelling the 3D text session must leave the light's swatch matching the lamp's colour.
        Assert.Equal(Lamp("Lamp").color, Get<Image>(L + "ColorText/ColorButton").color);
        // After Cancel the emission sliders show again; on a UI Text they change nothing.
        Run("click Canvas/TextEdit/ColorButton");
        // Both emission sliders are set, and their joined logs must hold no Error.
        Assert.DoesNotContain("Error", Run("set " + W + "Slider_green 0.5") + Run("set " + W + "Slider_blue 0.5"));
    }

    [Fact]
    public void SAndBSlidersChangePreviewAndFields()
    {
        Start();
        OpenOnCar();
        // Saturation 0 makes the colour grey at the current brightness: each channel becomes
        // 0.8×255 = 204. The v1 field shows 0.001 for a slider at 0.
        Run("set " + W + "Slider_S 0");
        Assert.Equal("0.001", Field("Slider_S/v1"));
        Assert.Equal(new[] { "204", "204", "204" }, new[] { Field("R"), Field("G"), Field("B") });
        // Brightness 0.5 gives 0.5×255 = 127.5, shown as 128.
        Run("set " + W + "Slider_B 0.5");
        Assert.Equal("128", Field("R"));
        Assert.Equal(0.4995f, Get<Image>(W + "Preview").color.r, 3);
        // Typing a number in v1 moves the slider.
        Run("set " + W + "Slider_B/v1 1");
        Assert.Equal(1f, Get<Slider>(W + "Slider_B").value);
        // At 1 the v1 field shows 0.999, just as it showed 0.001 at 0.
        Assert.Equal("0.999", Field("Slider_B/v1"));
    }

    [Fact]
    public void TypedColourReachesTheTargetAboutTenTimesASecond()
    {
        Start();
        Run("call MainLightUI.SetOBJ Lights/Lamp");
        Run("click " + L + "ColorText/ColorButton");
        // With one channel at 0, saturation is (max−min)/max = 1 at once. The lamp's green,
        // however, does not change until frames have passed.
        string typed = Run("set " + W + "G 0");
        Assert.DoesNotContain("Error", typed);
        Assert.Equal(1f, Get<Slider>(W + "Slider_S").value);
        Assert.NotEqual(0f, Lamp("Lamp").color.g);
        // After five frames the lamp's green is 0 and the swatch matches the lamp.
        Run("frames 5");
        Assert.Equal(0f, Lamp("Lamp").color.g);
        Assert.Equal(Lamp("Lamp").color, Get<Image>(L + "ColorText/ColorButton").color);
    }

    [Fact]
    public void MaterialSlidersAndAlphaWriteTheMaterial()
    {
        Start();
        OpenOnCar();
        Material m = CarMat();
        // An alpha below 255 sets the material to rendering mode 3. That means render queue 3000
        // and the _ALPHAPREMULTIPLY_ON keyword.
        Run("set " + W + "A 100");
        Assert.Equal(3f, m.GetFloat("_Mode"));
        Assert.Equal(3000, m.renderQueue);
        Assert.True(m.IsKeywordEnabled("_ALPHAPREMULTIPLY_ON"));
        // Alpha 255 goes back to mode 0, with ZWrite on and queue 2000.
        Run("set " + W + "A 255");
        Assert.Equal(0f, m.GetFloat("_Mode"));
        Assert.Equal(1f, m.GetFloat("_ZWrite"));
        Assert.Equal(2000, m.renderQueue);
        // Slider_solid writes _Glossiness, Slider_bright writes _Metallic, and Slider_red writes
        // the red of _EmissionColor.
        Run("set " + W + "Slider_solid 0.3");
        Run("set " + W + "Slider_bright 0.7");
        Run("set " + W + "Slider_red 0.4");
        Assert.Equal(0.3f, m.GetFloat("_Glossiness"));
        Assert.Equal(0.7f, m.GetFloat("_Metallic"));
        Assert.Equal(0.4f, m.GetColor("_EmissionColor").r);
        // A red slider at 0 writes 0.001 to the emission, not 0.
        Run("set " + W + "Slider_red 0");
        Assert.Equal(0.001f, m.GetColor("_EmissionColor").r);
    }

    [Fact]
    public void ConfirmAppliesAndClosesCancelRestores()
    {
        Start();
        OpenOnCar();
        Material m = CarMat();
        Run("set " + W + "R 0");
        Run("set " + W + "Slider_solid 0.9");
        // Cancel closes the window and puts back both values changed while it was open: red 0.8
        // (204/255) and glossiness 0.5. The editor's swatch is repainted from the material.
        Run("click " + W + "CancelButton");
        Assert.False(WindowOpen());
        Assert.Equal(0.8f, m.color.r);
        Assert.Equal(0.5f, m.GetFloat("_Glossiness"));
        Assert.Equal(m.color, Get<Image>("Canvas/CompileUI/ColorButton").color);

        // Confirm applies at once, and a later opening still applies as the user types.
        Run("call MainLightUI.SetOBJ Lights/Sun");
        Run("click " + L + "ColorText/ColorButton");
        Run("set " + W + "R 0");
        // Confirm applies red 0 to the sun at once, with no frames run.
        Run("click " + W + "ConfirmButton");
        Assert.False(WindowOpen());
        Assert.Equal(0f, Lamp("Sun").color.r);
        // Reopening shows the confirmed colour. The later B 0 reaches the light after frames, and
        // Cancel then undoes only that change, so the confirmed red stays.
        Run("click " + L + "ColorText/ColorButton");
        Assert.Equal("0", Field("R"));
        Run("set " + W + "B 0");
        Run("frames 6");
        Assert.Equal(0f, Lamp("Sun").color.b);
        Run("click " + W + "CancelButton");
        Assert.Equal(0f, Lamp("Sun").color.r);
        Assert.NotEqual(0f, Lamp("Sun").color.b);
    }

    [Fact]
    public void MaterialEditorListsMeshesAndEditsThePickedMaterial()
    {
        Start();
        Run("call CompileUI.SetOBJ Car");
        Transform grid = HostApp.Find("Canvas/CompileUI/Mask/Grid").transform;
        string rows = "";
        foreach (Transform t in grid)
        {
            if (t.gameObject.activeSelf)
            {
                // Only active rows are collected, in grid order, each as its level text followed
                // by its name text.
                rows += t.Find("lev").GetComponent<Text>().text + t.Find("name").GetComponent<Text>().text + " ";
            }
        }
        Assert.Equal("父:Car 子:Wheel 子2:Frame 子4:Deep ", rows);
        Assert.Equal("材质:Glass (Instance)2", Get<Text>("Canvas/CompileUI/Mask/Grid/2/Label").text);

        // Expanding the wheel's row shows its toggle only; picking it highlights the wheel.
        Run("click Canvas/CompileUI/Mask/Grid/Car#1");
        Run("click Canvas/CompileUI/Mask/Grid/Car#2");
        Assert.False(HostApp.Find("Canvas/CompileUI/Mask/Grid/1").activeSelf);
        Assert.True(HostApp.Find("Canvas/CompileUI/Mask/Grid/3").activeSelf);
        // Picking toggle 3 puts only the wheel in HighLight.all, dims the toggle to alpha 0.3, and
        // shows the wheel material's texture on the material button.
        Run("click Canvas/CompileUI/Mask/Grid/3");
        Assert.Equal(new[] { HostApp.Find("Car/Wheel") }, HighLight.all.ToArray());
        Assert.Equal(0.3f, Get<Image>("Canvas/CompileUI/Mask/Grid/3").color.a);
        Assert.Equal("rubber.png", Get<RawImage>("Canvas/CompileUI/MaterialButton/Image").texture.name);

        // The material button opens the picker on the project's images; a pick replaces the texture.
        Run("click Canvas/CompileUI/MaterialButton");
        // The pick closes the picker, gives the wheel a main texture named after the file, shows
        // that same texture on the button, and adds the file to the project's texture list.
        Run("click Canvas/SelectSpritetUI/List/card.png");
        Assert.False(HostApp.Find("Canvas/SelectSpritetUI").activeSelf);
        Assert.Equal("card.png_textured", CarMat("Car/Wheel").mainTexture.name);
        Assert.Same(CarMat("Car/Wheel").mainTexture, Get<RawImage>("Canvas/CompileUI/MaterialButton/Image").texture);
        Assert.Contains("card.png", ProjectUI.Instance.textureList);
        // The image panel's pick with no plane yet is not the material editor's.
        Run("click Canvas/TextureUI/SelectButton");
        // A pick made for the image panel must leave the wheel's texture as it was.
        Run("click Canvas/SelectSpritetUI/List/a.png");
        Assert.Equal("card.png_textured", CarMat("Car/Wheel").mainTexture.name);

        // The colour button opens the window on the picked material.
        Run("click Canvas/CompileUI/ColorButton");
        // The window's material is the picked wheel material instance.
        Assert.Same(CarMat("Car/Wheel"), ColorWindow.Instance.mat);
    }

    [Fact]
    public void AttributePanelsFollowLocksAndTheArTemplate()
    {
        Start();
        Run("call MainLightUI.SetOBJ Lights/Lamp");
        Run("call CompileUI.SetOBJ Car");
        // The editor's Toggle is on for the car and off for a new 3D text.
        Assert.True(Get<Toggle>("Canvas/CompileUI/Toggle").isOn);
        CompileUI.Instance.SetOBJ(Text3DUI.Instance.Create());
        Assert.False(Get<Toggle>("Canvas/CompileUI/Toggle").isOn);
        // Entry clicks only: the entries' lock icons (ListenLock) are taken out.
        foreach (GameObject go in HostApp.AllObjects())
        {
            Object.Destroy(go.GetComponent<ListenLock>());
        }
        // Object.Destroy takes effect only after the frame, so one frame runs before the entry
        // clicks.
        Run("frames 1");
        // The template entry makes the editors' controls non-interactable, and the entry clicked
        // after it makes them interactable again.
        Run("click Canvas/HierarchyUI/Content/AR模板");
        Assert.False(Get<Button>("Canvas/CompileUI/MaterialButton").interactable);
        Assert.False(Get<Button>("Canvas/CompileUI/ColorButton").interactable);
        Assert.False(Get<Dropdown>(L + "TypeText/TypeDropdown").interactable);
        Assert.False(Get<Button>("Canvas/Text3DUI/ColorButton").interactable);
        Run("click Canvas/HierarchyUI/Content/图片");
        Assert.True(Get<Button>("Canvas/CompileUI/ColorButton").interactable);
        Assert.True(Get<InputField>("Canvas/Text3DUI/ContentInputField").interactable);
        // Two template clicks in a row, then another object: the editors are unlocked again.
        Run("click Canvas/HierarchyUI/Content/AR模板");
        Run("click Canvas/HierarchyUI/Content/AR模板");
        Run("click Canvas/HierarchyUI/Content/图片");
        Assert.True(Get<Button>("Canvas/CompileUI/ColorButton").interactable);
        Assert.True(Get<Dropdown>(L + "TypeText/TypeDropdown").interactable);
        Assert.True(Get<InputField>("Canvas/Text3DUI/ContentInputField").interactable);
        // CallChangeAttributeEvent(false) turns the controls off directly, the intensity slider
        // and the material button among them.
        HierarchyUI.Instance.CallChangeAttributeEvent(false);
        Assert.False(Get<Slider>(L + "IntensityText/IntensitySlider").interactable);
        Assert.False(Get<Button>("Canvas/CompileUI/MaterialButton").interactable);
    }

    [Fact]
    public void LightEditorShowsRowsAndWritesTheLight()
    {
        Start();
        Run("call MainLightUI.SetOBJ Lights/Sun");
        // A directional light hides the range row, shows its own icon and becomes Hitinfo's hit
        // object.
        Assert.False(HostApp.Find(L + "RangeText").activeSelf);
        Assert.True(HostApp.Find("Lights/Sun/DirectionalIcon").activeSelf);
        Assert.Same(Lamp("Sun").gameObject, Hitinfo.Instance.hitObj);
        Run("call MainLightUI.SetOBJ Lights/Spot");
        Assert.True(HostApp.Find(L + "SpotAngleText").activeSelf);
        Assert.Equal("聚光", Get<Text>(L + "TypeText/TypeDropdown/Label").text);
        Assert.Equal("30", Get<InputField>(L + "SpotAngleText/SpotAngleInputField").text);

        Light spot = Lamp("Spot");
        // The spot is set through sliders, apart from the typed range and the shadow type
        // dropdown.
        Run("set " + L + "SpotAngleText/SpotAngleSlider 0.5");
        Run("set " + L + "RangeText/InputField 5");
        Run("set " + L + "IntensityText/IntensitySlider 0.25");
        Run("set " + L + "BounceIntensityText/BounceIntensitySlider 0.5");
        Run("set " + L + "ShadowTypeText/ShadowTypeDropdown 1");
        Run("set " + L + "ShadowsType/StrengthText/StrengthSlider 0.6");
        Run("set " + L + "ShadowsType/BiasText/BiasSlider 0.25");
        Run("set " + L + "ShadowsType/NormalBiasText/NormalBiasSlider 0.5");
        // Slider to light: angle 0.5 gives 89.5, intensity 0.25 gives 2, bounce 0.5 gives 4, bias
        // 0.25 gives 0.5 and normal bias 0.5 gives 1.5. Range is the typed 5, and strength is the
        // 0.6 as set.
        Assert.Equal(new[] { 89.5f, 5f, 2f, 4f, 0.6f, 0.5f, 1.5f },
            new[] { spot.spotAngle, spot.range, spot.intensity, spot.bounceIntensity, spot.shadowStrength, spot.shadowBias, spot.shadowNormalBias });
        Assert.Equal(LightShadows.Hard, spot.shadows);
        Assert.True(HostApp.Find(L + "ShadowsType").activeSelf);
        // The range sphere and spot cone scale with the range of 5 and the angle of 89.5.
        Assert.Equal(new Vector3(11, 11, 11), HostApp.Find("Lights/Spot/RangeSphere").transform.localScale);
        Assert.Equal(new Vector3(5, 14.916667f, 14.916667f), HostApp.Find("Lights/Spot/SpotCone").transform.localScale);

        // Near plane: slider × 10, the field as typed; bad text gives 0.1.
        Run("set " + L + "ShadowsType/NearPlaneText/NearPlaneSlider 0.5");
        Assert.Equal(5f, spot.shadowNearPlane);
        Run("set " + L + "ShadowsType/NearPlaneText/NearPlaneInputField 2");
        // A typed 2 moves the slider to 2/10 = 0.2.
        Assert.Equal(0.2f, Get<Slider>(L + "ShadowsType/NearPlaneText/NearPlaneSlider").value);
        Assert.Equal(2f, spot.shadowNearPlane);
        // The text "-" is not a number, so the near plane becomes 0.1.
        Run("set " + L + "ShadowsType/NearPlaneText/NearPlaneInputField -");
        Assert.Equal(0.1f, spot.shadowNearPlane);
        // Text that is not a number in the intensity field sets intensity to 0.
        Run("set " + L + "IntensityText/IntensityInputField x");
        Assert.Equal(0f, spot.intensity);

        // Dropdown index 1 makes the spot a point light, swaps the icons and hides the angle row.
        Run("set " + L + "TypeText/TypeDropdown 1");
        Assert.Equal(LightType.Point, spot.type);
        Assert.True(HostApp.Find("Lights/Spot/PointIcon").activeSelf);
        Assert.False(HostApp.Find("Lights/Spot/SpotIcon").activeSelf);
        Assert.False(HostApp.Find(L + "SpotAngleText").activeSelf);
    }

    [Fact]
    public void Text3DCreateClonesTheTemplateAndEditsIt()
    {
        Start();
        GameObject go = Text3DUI.Instance.Create();
        // The clone's name starts with 3dtext. It is parented to ParentObj, has its collider on,
        // and gets a uuid.
        Assert.StartsWith("3dtext", go.name);
        Assert.Same(HostApp.Find("ParentObj").transform, go.transform.parent);
        Assert.True(go.GetComponent<BoxCollider>().enabled);
        string uuid = StartScript.GetUUID(go);
        Assert.NotNull(go.transform.Find("model:3dtext.txt"));
        Assert.NotNull(go.transform.Find("synchro:false"));
        // Marker children are added, and need.json maps the new uuid to the clone's name.
        Assert.Equal(go.name, JsonMapper.ToObject(File.ReadAllText(EditProjectUI.btn_path + "need.json"))[uuid].ToString());
        Assert.Equal("30", Get<InputField>("Canvas/Text3DUI/SizeInputField").text);
        string name = go.name;

        TextMesh mesh = go.GetComponent<TextMesh>();
        Run("set Canvas/Text3DUI/ContentInputField 你好");
        // An empty size puts 1 in both the field and the mesh.
        Run("set Canvas/Text3DUI/SizeInputField \"\"");
        Assert.Equal("1", Get<InputField>("Canvas/Text3DUI/SizeInputField").text);
        Assert.Equal(1, mesh.fontSize);
        // Text that is not a number leaves the mesh size at 1.
        Run("set Canvas/Text3DUI/SizeInputField abc");
        Assert.Equal(1, mesh.fontSize);
        Run("set Canvas/Text3DUI/SizeInputField 48");
        // Index 3 is FontStyle.BoldAndItalic.
        Run("set Canvas/Text3DUI/FontStyleDropdown 3");
        Assert.Equal("你好", mesh.text);
        Assert.Equal(48, mesh.fontSize);
        Assert.Equal(FontStyle.BoldAndItalic, mesh.fontStyle);

        Run("click Canvas/Text3DUI/ColorButton");
        Run("set " + W + "R 0");
        Run("frames 6");
        Assert.Equal(0f, mesh.color.r);
        // A second Create gets a different name.
        Assert.NotEqual(name, Text3DUI.Instance.Create().name);
    }

    [Fact]
    public void HighlightSetsUpTheCameraOnceAndRemovesOthers()
    {
        Start();
        GameObject wheel = HostApp.Find("Car/Wheel"), seat = HostApp.Find("Car/Frame/Seat"), car = HostApp.Find("Car");
        // Add(null) still sets up the camera's HighlightingRenderer with iterations 1.
        HighLight.Add(null);
        HighlightingRenderer hr = Get<HighlightingRenderer>("ForwardCamera/Camera_transform");
        Assert.Equal(1, hr.iterations);
        HighLight.Add(wheel);
        HighLight.Add(seat);
        HighLight.Add(car);
        // Later adds do not put a second HighlightingRenderer on the camera.
        Assert.Single(hr.GetComponents<HighlightingRenderer>());
        Run("frames 1");
        // After a frame the wheel's Highlighter is on and see-through.
        Assert.True(wheel.GetComponent<Highlighter>().highlighted);
        Assert.True(wheel.GetComponent<Highlighter>().seeThrough);

        // The wheel is destroyed first, so Removeall meets an entry that is gone.
        Object.Destroy(wheel);
        Run("frames 1");
        // Removeall(car) empties HighLight.all and turns the seat's highlight off at once.
        HighLight.Removeall(car);
        Assert.Empty(HighLight.all);
        Assert.False(seat.GetComponent<Highlighter>().highlighted);
        Run("frames 1");
        // A frame later the seat's HighLight component is gone, while the car keeps its own.
        Assert.Null(seat.GetComponent<HighLight>());
        Assert.False(seat.GetComponent<Highlighter>().highlighted);
        Assert.NotNull(car.GetComponent<HighLight>());
    }
}
