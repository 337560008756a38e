/*
 * Drives a property panel for one selected scene light. SetOBJ finds the child named LightObj, and
 * a type-specific SetXLight method shows the matching rows. LightInIt copies the light's values
 * into the controls and collects the light's siblings as gizmos, and SetType switches which gizmo
 * is visible. Listeners added in Start write each control change straight back to the Light: a
 * slider holds a scaled value, its input field holds the real one, and each side updates the
 * other. Six controls have their interactability set by hierarchy events and locked while the AR
 * template object is selected, with the earlier state kept in the *Show flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using LitJson;

public class MainLightUI : MonoBehaviour
{
    public static bool isInput_result = false;//Input 结果
    public static MainLightUI Instance;//全局单例
    GameObject parentGO;//父物体
    /// <summary>
    /// Scratch target for every TryParse in the listeners and in LightInIt. Each parse overwrites
    /// it, so its value means nothing between calls.
    /// </summary>
    float float_result = 0f;//用来保存输出的float值
    int int_result = 0;
    /// <summary>
    /// Indices 1, 2, 4, 5 and 6 are used as gizmo slots; SetType checks the count each index
    /// needs.
    /// </summary>
    List<GameObject> lightObjList;
    Slider spotAngleSlider, intensitySlider, bounceIntensitySlider, strengthSlider, biasSlider, normalBiasSlider, nearPlaneSlider;
    Button colorButton;
    Image colorAImage;
    Dropdown typeDropdown, shadowTypeDropdown;
    InputField rangeInputField, spotAngleInputField, intensityInputField, bounceIntensityInputField, strengthInputField, biasInputField, normalBiasInputField, nearPlaneInputField;
    GameObject typeTextObj, rangeTextObj, spotAngleTextObj, colorTextObj, intensityTextObj, bounceIntensityTextObj, shadowTypeTextObj, shadowsTypeObj, lightObj, lightObjParent;
    /// <summary>
    /// Saved interactable state of the six lockable controls. Start and SetSate refresh it, and it
    /// is restored when a non-template object is clicked.
    /// </summary>
    bool colorButtonshow, typeDropdownShow, rangeInputFieldShow, intensitySliderShow, intensityInputFieldShow, shadowTypeDropdownShow;
    bool isTemplate;// the AR template was clicked last, so its lock is not saved again
    /// <summary>
    /// Looks up every control by a fixed child path, so renaming a node under Panel/Grid makes the
    /// lookup fail. All optional rows start hidden, and the panel deactivates itself at the end, so
    /// Start and its listener setup wait until the panel is first shown.
    /// </summary>
    private void Awake()
    {
        parentGO = gameObject;
        isInput_result = true;
        lightObjList = new List<GameObject>();
        colorButton = parentGO.transform.Find("Panel/Grid/ColorText/ColorButton").GetComponent<Button>();
        colorAImage = parentGO.transform.Find("Panel/Grid/ColorText/ColorButton/ABack/Image").GetComponent<Image>();
        typeDropdown = parentGO.transform.Find("Panel/Grid/TypeText/TypeDropdown").GetComponent<Dropdown>();
        typeTextObj = parentGO.transform.Find("Panel/Grid/TypeText").gameObject;
        typeTextObj.SetActive(false);
        colorTextObj = parentGO.transform.Find("Panel/Grid/ColorText").gameObject;
        rangeInputField = parentGO.transform.Find("Panel/Grid/RangeText/InputField").GetComponent<InputField>();
        rangeTextObj = parentGO.transform.Find("Panel/Grid/RangeText").gameObject;
        rangeTextObj.SetActive(false);
        spotAngleSlider = parentGO.transform.Find("Panel/Grid/SpotAngleText/SpotAngleSlider").GetComponent<Slider>();
        spotAngleInputField = parentGO.transform.Find("Panel/Grid/SpotAngleText/SpotAngleInputField").GetComponent<InputField>();
        spotAngleTextObj = parentGO.transform.Find("Panel/Grid/SpotAngleText").gameObject;
        spotAngleTextObj.SetActive(false);

        intensitySlider = parentGO.transform.Find("Panel/Grid/IntensityText/IntensitySlider").GetComponent<Slider>();
        intensityInputField = parentGO.transform.Find("Panel/Grid/IntensityText/IntensityInputField").GetComponent<InputField>();
        intensityTextObj = parentGO.transform.Find("Panel/Grid/IntensityText").gameObject;
        intensityTextObj.SetActive(false);
        bounceIntensitySlider = parentGO.transform.Find("Panel/Grid/BounceIntensityText/BounceIntensitySlider").GetComponent<Slider>();
        bounceIntensityInputField = parentGO.transform.Find("Panel/Grid/BounceIntensityText/BounceIntensityInputField").GetComponent<InputField>();
        bounceIntensityTextObj = parentGO.transform.Find("Panel/Grid/BounceIntensityText").gameObject;
        bounceIntensityTextObj.SetActive(false);

        strengthSlider = parentGO.transform.Find("Panel/Grid/ShadowsType/StrengthText/StrengthSlider").GetComponent<Slider>();
        strengthInputField = parentGO.transform.Find("Panel/Grid/ShadowsType/StrengthText/StrengthInputField").GetComponent<InputField>();
        biasSlider = parentGO.transform.Find("Panel/Grid/ShadowsType/BiasText/BiasSlider").GetComponent<Slider>();
        biasInputField = parentGO.transform.Find("Panel/Grid/ShadowsType/BiasText/BiasInputField").GetComponent<InputField>();
        normalBiasSlider = parentGO.transform.Find("Panel/Grid/ShadowsType/NormalBiasText/NormalBiasSlider").GetComponent<Slider>();
        normalBiasInputField = parentGO.transform.Find("Panel/Grid/ShadowsType/NormalBiasText/NormalBiasInputField").GetComponent<InputField>();
        nearPlaneSlider = parentGO.transform.Find("Panel/Grid/ShadowsType/NearPlaneText/NearPlaneSlider").GetComponent<Slider>();
        nearPlaneInputField = parentGO.transform.Find("Panel/Grid/ShadowsType/NearPlaneText/NearPlaneInputField").GetComponent<InputField>();
        shadowTypeDropdown = parentGO.transform.Find("Panel/Grid/ShadowTypeText/ShadowTypeDropdown").GetComponent<Dropdown>();
        shadowTypeTextObj = parentGO.transform.Find("Panel/Grid/ShadowTypeText").gameObject;
        shadowTypeTextObj.SetActive(false);
        shadowsTypeObj = parentGO.transform.Find("Panel/Grid/ShadowsType").gameObject;
        shadowsTypeObj.SetActive(false);

        // Instance is assigned before the panel deactivates, so other code can reach the panel
        // while it is hidden.
        Instance = parentGO.GetComponent<MainLightUI>();
        Relest();
        parentGO.SetActive(false);
    }
    void Start()
    {
        // Only type changes made through the dropdown run SetType; the SetXLight methods set the
        // dropdown value themselves.
        typeDropdown.onValueChanged.AddListener(delegate (int var) { SetType(typeDropdown.value); });

        rangeInputField.onValueChanged.AddListener(delegate (string var)
        {
            // Unparsable text is ignored, leaving the range unchanged. The gizmo at index 1 gets
            // 2.2 times the range on every axis, so range 10 gives scale 22. The gizmo at index 2
            // gets (range, spotAngle/30*range, spotAngle/30*range), so range 10 and angle 60 give
            // (10, 20, 20).
            if (float.TryParse(rangeInputField.text, out float_result))
            {
                lightObj.GetComponent<Light>().range = float_result;
                if (lightObjList.Count >= 5)
                    lightObjList[1].transform.localScale = new Vector3(lightObj.GetComponent<Light>().range * 2.2f, lightObj.GetComponent<Light>().range * 2.2f, lightObj.GetComponent<Light>().range * 2.2f);
                if (lightObjList.Count >= 5)
                    lightObjList[2].transform.localScale = new Vector3(lightObj.GetComponent<Light>().range, (lightObj.GetComponent<Light>().spotAngle / 30f)* lightObj.GetComponent<Light>().range, (lightObj.GetComponent<Light>().spotAngle / 30f) * lightObj.GetComponent<Light>().range);
            }

        });
        spotAngleSlider.onValueChanged.AddListener(delegate (float var)
        {
            // The slider value times 179 is the angle, so 0.5 gives 89.5, and 0 is lifted to 1
            // degree. Writing the text fires the field listener, which sets the slider back to
            // angle/179, the same position.
            if (spotAngleSlider.value == 0)
                lightObj.GetComponent<Light>().spotAngle = 1f;
            else
                lightObj.GetComponent<Light>().spotAngle = spotAngleSlider.value * 179f;
            spotAngleInputField.text = lightObj.GetComponent<Light>().spotAngle.ToString();
            if (lightObjList.Count >= 5)
                lightObjList[2].transform.localScale = new Vector3(lightObj.GetComponent<Light>().range, (lightObj.GetComponent<Light>().spotAngle / 30f) * lightObj.GetComponent<Light>().range, (lightObj.GetComponent<Light>().spotAngle / 30f) * lightObj.GetComponent<Light>().range);
        });
        spotAngleInputField.onValueChanged.AddListener(delegate (string var)
        {
            // 0.005586592 is 1/179, the slider position for the 1-degree fallback used when the
            // text does not parse. Writing "1" re-enters this listener with valid text.
            if (float.TryParse(spotAngleInputField.text, out float_result))
                spotAngleSlider.value = float_result / 179f;
            else
            {
                spotAngleSlider.value = 0.005586592f;
                float_result = 1f;
                spotAngleInputField.text = "1";
            }
            // float_result holds either the parsed angle or the fallback 1, depending on which
            // branch ran.
            lightObj.GetComponent<Light>().spotAngle = float_result;
            if (lightObjList.Count >= 5)
                lightObjList[2].transform.localScale = new Vector3(lightObj.GetComponent<Light>().range, (lightObj.GetComponent<Light>().spotAngle / 30f) * lightObj.GetComponent<Light>().range, (lightObj.GetComponent<Light>().spotAngle / 30f) * lightObj.GetComponent<Light>().range);

        });

        intensitySlider.onValueChanged.AddListener(delegate (float var)
        {
            // The slider value times 8 is the intensity, so 0.25 gives 2; the field listener
            // divides by 8 to stay in step.
            lightObj.GetComponent<Light>().intensity = intensitySlider.value * 8;
            intensityInputField.text = lightObj.GetComponent<Light>().intensity.ToString();
        });
        intensityInputField.onValueChanged.AddListener(delegate (string var)
        {
            if (float.TryParse(intensityInputField.text, out float_result))
                intensitySlider.value = float_result / 8f;
            else
            {
                // Unparsable text resets the slider, the light and the text to 0.
                intensitySlider.value = 0f;
                float_result = 0f;
                intensityInputField.text = "0";
            }
            lightObj.GetComponent<Light>().intensity = float_result;
        });
        bounceIntensitySlider.onValueChanged.AddListener(delegate (float var)
        {
            // Uses the same times-8 scaling as intensity; the field below divides by 8.
            lightObj.GetComponent<Light>().bounceIntensity = bounceIntensitySlider.value * 8;
            bounceIntensityInputField.text = lightObj.GetComponent<Light>().bounceIntensity.ToString();
        });
        bounceIntensityInputField.onValueChanged.AddListener(delegate (string var)
        {
            if (float.TryParse(bounceIntensityInputField.text, out float_result))
                bounceIntensitySlider.value = float_result / 8f;
            else
            {
                bounceIntensitySlider.value = 0f;
                float_result = 0f;
                bounceIntensityInputField.text = "0";
            }
            lightObj.GetComponent<Light>().bounceIntensity = float_result;
        });

        shadowTypeDropdown.onValueChanged.AddListener(delegate (int var)
        {
            // Value 0 hides the strength, bias, normal bias and near plane rows. Values 1 and 2
            // show those rows and pick hard or soft shadows.
            switch (shadowTypeDropdown.value)
            {
                case 0:
                    shadowsTypeObj.SetActive(false); lightObj.GetComponent<Light>().shadows = LightShadows.None; break;
                case 1:
                    lightObj.GetComponent<Light>().shadows = LightShadows.Hard; shadowsTypeObj.SetActive(true); break;
                case 2:
                    lightObj.GetComponent<Light>().shadows = LightShadows.Soft; shadowsTypeObj.SetActive(true); break;
            }
        });
        strengthSlider.onValueChanged.AddListener(delegate (float var)
        {
            // Strength maps one to one between the slider and the light.
            lightObj.GetComponent<Light>().shadowStrength = strengthSlider.value;
            strengthInputField.text = lightObj.GetComponent<Light>().shadowStrength.ToString();
        });
        strengthInputField.onValueChanged.AddListener(delegate (string var)
        {
            if (float.TryParse(strengthInputField.text, out float_result))
                strengthSlider.value = float_result;
            else
            {
                strengthSlider.value = 0f;
                float_result = 0f;
                strengthInputField.text = "0";
            }
            lightObj.GetComponent<Light>().shadowStrength = float_result;
        });
        biasSlider.onValueChanged.AddListener(delegate (float var)
        {
            // Bias is the slider value times 2 and normal bias is times 3, so slider 0.5 gives
            // bias 1 and normal bias 1.5. Each field divides by the same factor.
            lightObj.GetComponent<Light>().shadowBias = biasSlider.value * 2;
            biasInputField.text = lightObj.GetComponent<Light>().shadowBias.ToString();
        });
        biasInputField.onValueChanged.AddListener(delegate (string var)
        {
            if (float.TryParse(biasInputField.text, out float_result))
                biasSlider.value = float_result / 2f;
            else
            {
                biasSlider.value = 0f;
                float_result = 0f;
                biasInputField.text = "0";
            }
            lightObj.GetComponent<Light>().shadowBias = float_result;
        });
        normalBiasSlider.onValueChanged.AddListener(delegate (float var)
        {
            lightObj.GetComponent<Light>().shadowNormalBias = normalBiasSlider.value * 3;
            normalBiasInputField.text = lightObj.GetComponent<Light>().shadowNormalBias.ToString();
        });
        normalBiasInputField.onValueChanged.AddListener(delegate (string var)
        {
            if (float.TryParse(normalBiasInputField.text, out float_result))
                normalBiasSlider.value = float_result / 3;
            else
            {
                normalBiasSlider.value = 0f;
                float_result = 0f;
                normalBiasInputField.text = "0";
            }
            lightObj.GetComponent<Light>().shadowNormalBias = float_result;
        });
        nearPlaneSlider.onValueChanged.AddListener(delegate (float var)
        {
            // A slider at 0 gives a near plane of 0.1 instead of 0; otherwise the near plane is
            // the value times 10, so 0.3 gives 3.
            if (nearPlaneSlider.value == 0)
                lightObj.GetComponent<Light>().shadowNearPlane = 0.1f;
            else
                lightObj.GetComponent<Light>().shadowNearPlane = nearPlaneSlider.value * 10;
            nearPlaneInputField.text = lightObj.GetComponent<Light>().shadowNearPlane.ToString();
        });
        // The field holds the near plane itself, so the slider gets text / 10.
        nearPlaneInputField.onValueChanged.AddListener(delegate (string var)
        {
            if (float.TryParse(nearPlaneInputField.text, out float_result))
                nearPlaneSlider.value = float_result / 10;
            else
            {
                // The fallback slider value 0.01 times 10 matches the 0.1 near plane written to
                // the light and to the text.
                nearPlaneSlider.value = 0.01f;
                float_result = 0.1f;
                nearPlaneInputField.text = "0.1";
            }
            lightObj.GetComponent<Light>().shadowNearPlane = float_result;
        });
        colorButton.onClick.AddListener(delegate ()
        {
            test_global._a("cyderel.ColorWindow_op", "active", null);
            ColorWindow.Instance.SetColor(colorButton.GetComponent<Image>(), colorAImage, lightObj, "light", null, 1);
        });



        // Subscribes to the hierarchy's attribute event and to object clicks. It then records the
        // six controls' interactable state as the starting value to restore after a template
        // click.
        HierarchyUI.Instance.ChangeAttributeEvent += new HierarchyUI.ChangeAttributeDeletegate(SetSate);
        contentButtonObj.SingleClickButtonObjEvent += new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);
        colorButtonshow = colorButton.GetComponent<Button>().interactable;
        typeDropdownShow = typeDropdown.interactable;
        rangeInputFieldShow = rangeInputField.interactable;
        intensitySliderShow = intensitySlider.interactable;
        intensityInputFieldShow = intensityInputField.interactable;
        shadowTypeDropdownShow = shadowTypeDropdown.interactable;

    }
    private void OnDestroy()
    {
        // Removing a newly built delegate works because delegates compare equal by target and
        // method.
        HierarchyUI.Instance.ChangeAttributeEvent -= new HierarchyUI.ChangeAttributeDeletegate(SetSate);
        contentButtonObj.SingleClickButtonObjEvent -= new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);
    }
    /// <summary>
    /// Applies info to all six lockable controls and stores it as their saved state, so a later
    /// non-template click restores this value rather than an older one.
    /// </summary>
    private void SetSate(bool info)
    {
        colorButton.GetComponent<Button>().interactable = info;
        colorButtonshow = colorButton.GetComponent<Button>().interactable;
        typeDropdown.interactable = info;
        typeDropdownShow = typeDropdown.interactable;
        rangeInputField.interactable = info;
        rangeInputFieldShow = rangeInputField.interactable;
        intensitySlider.interactable = info;
        intensitySliderShow = intensitySlider.interactable;
        intensityInputField.interactable = info;
        intensityInputFieldShow = intensityInputField.interactable;
        shadowTypeDropdown.interactable = info;
        shadowTypeDropdownShow = shadowTypeDropdown.interactable;
    }
    private void SingleClickButtonObj(GameObject go)
    {
        // Null clicks are ignored without touching any state.
        if (go == null)
            return;
        // Clicking the object named "AR模板" locks the six controls; clicking any other object
        // restores the saved state.
        if (go.name == "AR模板")
        {
            // State is saved only on the first template click in a row. A second click would
            // otherwise save the already locked false values and lose the real state.
            if (!isTemplate)
            {
                colorButtonshow = colorButton.GetComponent<Button>().interactable;
                typeDropdownShow = typeDropdown.interactable;
                rangeInputFieldShow = rangeInputField.interactable;
                intensitySliderShow = intensitySlider.interactable;
                intensityInputFieldShow = intensityInputField.interactable;
                shadowTypeDropdownShow = shadowTypeDropdown.interactable;
            }
            isTemplate = true;
            colorButton.GetComponent<Button>().interactable = false;
            typeDropdown.interactable = false;
            rangeInputField.interactable = false;
            intensitySlider.interactable = false;
            intensityInputField.interactable = false;
            shadowTypeDropdown.interactable = false;
        }
        else
        {
            isTemplate = false;
            colorButton.GetComponent<Button>().interactable = colorButtonshow;
            typeDropdown.interactable = typeDropdownShow;
            rangeInputField.interactable = rangeInputFieldShow;
            intensitySlider.interactable = intensitySliderShow;
            intensityInputField.interactable = intensityInputFieldShow;
            shadowTypeDropdown.interactable = shadowTypeDropdownShow;
        }
    }

    /// <summary>
    /// 设置灯光/////////////////////////////
    /// </summary>
    public void SetType(int _typeDropdown)
    {
        // Every collected sibling except the light itself is hidden first, so only the gizmo for
        // the chosen type ends up visible.
        foreach (GameObject childGO in lightObjList)
        {
            if (childGO.name != "LightObj")//排除掉源模型
                childGO.SetActive(false);
        }
        // Each case checks the count against the index it reads, so a short list still changes the
        // rows and the light type but shows no gizmo.
        switch (_typeDropdown)
        {
            case 0:
                rangeTextObj.SetActive(false);
                spotAngleTextObj.SetActive(false);
                if (lightObjList.Count >= 5)
                    lightObjList[4].gameObject.SetActive(true);
                lightObj.GetComponent<Light>().type = LightType.Directional;
                break;
            case 1:
                rangeTextObj.SetActive(true);
                spotAngleTextObj.SetActive(false);
                if (lightObjList.Count >= 6)
                    lightObjList[5].gameObject.SetActive(true);
                lightObj.GetComponent<Light>().type = LightType.Point;
                break;
            case 2:
                rangeTextObj.SetActive(true);
                spotAngleTextObj.SetActive(true);
                if (lightObjList.Count >= 7)
                    lightObjList[6].gameObject.SetActive(true);
                lightObj.GetComponent<Light>().type = LightType.Spot;
                break;
        }
    }
    private void Update()
    {
        if (lightObj != null)
            UpTransform();
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void Relest()
    {

    }
    /// <summary>
    /// 更新物体
    /// </summary>
    public void UpTransform()
    {


    }

    /// <summary>
    /// 设置灯的属性，含赋值
    /// </summary>
    public void LightInIt()
    {
        // Each control gets its text from the light first, and its slider is then set from that
        // same text, so both sides agree. Once Start has run, these writes also fire the
        // listeners, which write the same values back to the light.
        if (lightObj == null)
            return;
        colorButton.GetComponent<Image>().color = lightObj.GetComponent<Light>().color;
        intensityInputField.text = lightObj.GetComponent<Light>().intensity.ToString();
        if (float.TryParse(intensityInputField.text, out float_result))
        {
            intensitySlider.value = float_result / 8f;
        }
        bounceIntensityInputField.text = lightObj.GetComponent<Light>().bounceIntensity.ToString();
        if (float.TryParse(bounceIntensityInputField.text, out float_result))
        {
            bounceIntensitySlider.value = float_result / 8f;
        }
        rangeInputField.text = lightObj.GetComponent<Light>().range.ToString();
        spotAngleInputField.text = lightObj.GetComponent<Light>().spotAngle.ToString();
        if (float.TryParse(spotAngleInputField.text, out float_result))
        {
            spotAngleSlider.value = float_result / 179f;
        }
        // The enum name is written first, then replaced by the localized caption for each of the
        // three shadow modes.
        shadowTypeDropdown.captionText.text = lightObj.GetComponent<Light>().shadows.ToString();
        switch (lightObj.GetComponent<Light>().shadows)
        {
            case LightShadows.None:
                shadowTypeDropdown.captionText.text = "无阴影";
                shadowTypeDropdown.value = 0;
                shadowsTypeObj.SetActive(false);
                break;
            case LightShadows.Hard:
                shadowTypeDropdown.captionText.text = "硬阴影";
                shadowTypeDropdown.value = 1;
                shadowsTypeObj.SetActive(true);
                break;
            case LightShadows.Soft:
                shadowTypeDropdown.captionText.text = "软阴影";
                shadowTypeDropdown.value = 2;
                shadowsTypeObj.SetActive(true);
                break;
        }
        strengthInputField.text = lightObj.GetComponent<Light>().shadowStrength.ToString();
        if (float.TryParse(strengthInputField.text, out float_result))
        {
            strengthSlider.value = float_result;
        }
        biasInputField.text = lightObj.GetComponent<Light>().shadowBias.ToString();
        if (float.TryParse(biasInputField.text, out float_result))
        {
            biasSlider.value = float_result / 2;
        }
        normalBiasInputField.text = lightObj.GetComponent<Light>().shadowNormalBias.ToString();
        if (float.TryParse(normalBiasInputField.text, out float_result))
        {
            normalBiasSlider.value = float_result / 3;
        }
        nearPlaneInputField.text = lightObj.GetComponent<Light>().shadowNearPlane.ToString();
        if (float.TryParse(nearPlaneInputField.text, out float_result))
        {
            nearPlaneSlider.value = float_result / 10;
        }
        // Appends every child of the light's parent, including the light itself, in hierarchy
        // order and without clearing the list. That order fixes the indices used by SetType and by
        // the range and angle listeners, so callers create a new list first.
        foreach (Transform childTransform in lightObj.transform.parent)
        {
            lightObjList.Add(childTransform.gameObject);
        }
    }
    /// <summary>
    /// Uses the lightObj field rather than the argument, so SetOBJ must have assigned it first.
    /// Setting typeDropdown.value may run SetType while the list is still empty, which only changes
    /// the rows and the light type. The gizmo at index 4 is shown after LightInIt fills the list.
    /// </summary>
    public void SetDirectionalLight(GameObject _lightObj)
    {
        lightObjList = new List<GameObject>();
        parentGO.SetActive(true);
        lightObjParent = _lightObj.transform.parent.gameObject;
        typeDropdown.captionText.text = "方向光";
        typeDropdown.value = 0;
        typeTextObj.SetActive(true);
        colorTextObj.SetActive(true);
        intensityTextObj.SetActive(true);
        shadowTypeTextObj.SetActive(true);
        LightInIt();
        lightObjList[4].gameObject.SetActive(true);
    }
    /// <summary>
    /// Same flow as the directional case, but it also shows the range row and turns on the gizmo at
    /// index 5.
    /// </summary>
    public void SetPointLight(GameObject _lightObj)
    {
        lightObjList = new List<GameObject>();
        parentGO.SetActive(true);
        lightObj = _lightObj;
        lightObjParent = _lightObj.transform.parent.gameObject;
        typeDropdown.captionText.text = "点光";
        typeDropdown.value = 1;
        typeTextObj.SetActive(true);
        rangeTextObj.SetActive(true);
        colorTextObj.SetActive(true);
        intensityTextObj.SetActive(true);
        shadowTypeTextObj.SetActive(true);
        LightInIt();
        lightObjList[5].gameObject.SetActive(true);
    }
    /// <summary>
    /// Same flow again, showing both the range and spot angle rows and turning on the gizmo at
    /// index 6.
    /// </summary>
    public void SetSpotLight(GameObject _lightObj)
    {
        lightObjList = new List<GameObject>();
        parentGO.SetActive(true);
        lightObj = _lightObj;
        lightObjParent = _lightObj.transform.parent.gameObject;
        typeDropdown.captionText.text = "聚光";
        typeDropdown.value = 2;
        typeTextObj.SetActive(true);
        rangeTextObj.SetActive(true);
        spotAngleTextObj.SetActive(true);
        colorTextObj.SetActive(true);
        intensityTextObj.SetActive(true);
        shadowTypeTextObj.SetActive(true);
        LightInIt();
        lightObjList[6].gameObject.SetActive(true);
    }
    /// <summary>
    ///  得到源物体
    /// </summary>
    /// <param name="_lightObj"></param>
    public void SetOBJ(GameObject _lightObj)
    {
        // Expects a child named LightObj under the given object, and its Light type picks the
        // panel layout. Area lights set no rows, but the panel still opens.
        lightObj = _lightObj.transform.Find("LightObj").gameObject;
        Hitinfo.Instance.GetTransform(lightObj, false);
        lightObjList = new List<GameObject>();
        switch (lightObj.GetComponent<Light>().type)
        {
            case LightType.Area:
                break;
            case LightType.Directional:
                SetDirectionalLight(lightObj);
                break;
            case LightType.Point:
                SetPointLight(lightObj);
                break;
            case LightType.Spot:
                SetSpotLight(lightObj);
                break;
        }
        // The color is set again after the switch so the swatch matches even for Area lights,
        // where LightInIt never runs.
        colorButton.GetComponent<Image>().color = lightObj.GetComponent<Light>().color;
        parentGO.SetActive(true);
    }
}
