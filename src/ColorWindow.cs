/*
 * Edits the colour of one target at a time: a TextMesh ("text"), a Light ("light"), a material
 * ("material") or a UI Text passed to Open. SetColor or Open load the target's colour into four
 * 0–255 fields, and Awake wires sliders for saturation, value, glossiness, metallic and three
 * emission channels to the preview and the material. While the panel is open, Update calls
 * update_real about every 0.1 s. update_real parses the fields and pushes the colour to the target
 * and its swatch, so edits show live. Confirm applies once more and stops the polling, while
 * Cancel restores the colour saved in col or the material copy in tem_mat and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonMethod;

public class ColorWindow : MonoBehaviour
{
    /// <summary>
    /// Colour of the target read in SetColor. It fills the fields, and for text and light targets
    /// Cancel writes it back.
    /// </summary>
    public Color col = new Color();
    /// <summary>
    /// Chooses the branch in update_real, SetColor and Cancel. Open sets it empty, which sends
    /// update_real to the UI Text branch.
    /// </summary>
    public string typString = string.Empty;
    public Text text;
    /// <summary>
    /// The four 0–255 fields hold the edited colour as whole-number text. They must be assigned
    /// before Awake runs, since Awake adds listeners to them without looking them up.
    /// </summary>
    public InputField input_R;
    public InputField input_G;
    public InputField input_B;
    public InputField input_A;
    /// <summary>
    /// Text fields of slider_s and slider_b, found in Awake as each slider's "v1" child. Update
    /// cycles Tab focus through them.
    /// </summary>
    public InputField input_s;
    public InputField input_b;
    public InputField input_solid;
    public InputField input_bright;
    public InputField input_red;
    public InputField input_green;
    public InputField input_blue;
    /// <summary>
    /// Shows the edited colour; its hue is kept when slider_s or slider_b change saturation or
    /// value.
    /// </summary>
    public Image previewImage;
    public GameObject obj;
    /// <summary>
    /// Swatch pair from SetColor: ima takes the full colour and aima shows alpha as its fillAmount.
    /// </summary>
    public Image ima;
    public Image aima;
    /// <summary>
    /// mat is the material edited live. tem_mat is a Standard-shader copy filled in SetColor that
    /// Cancel copies back.
    /// </summary>
    public Material mat;
    public Material tem_mat;
    public Slider slider_s;
    public Slider slider_b;
    public Slider slider_solid;
    public Slider slider_bright;
    public Slider slider_red;
    public Slider slider_green;
    public Slider slider_blue;
    public static bool _on_doing;
    /// <summary>
    /// Object of the swatch image passed to SetColor; Cancel repaints it with the restored colour.
    /// </summary>
    public GameObject tem_color_btn; 

    public GameObject B2;
    public GameObject B3;
    public GameObject B5;
    public GameObject B6;
    /// <summary>
    /// time sums frame time between applies. clos, set by Confirm, stops Update from polling.
    /// </summary>
    private float time;
    private bool clos;
    private object locker = new object();
    /// <summary>
    /// Set in Awake, so it is null until this panel's object has woken.
    /// </summary>
    public static ColorWindow Instance = null;
    private void Awake()
    {
        Instance = this;
        // Children are looked up by name, so a missing or renamed child makes Awake throw a
        // NullReferenceException.
        B2 = transform.Find("B (2)").gameObject;
        B3 = transform.Find("B (3)").gameObject;
        B5 = transform.Find("B (5)").gameObject;
        B6 = transform.Find("B (6)").gameObject;
        slider_s = transform.Find("Slider_S").gameObject.GetComponent<Slider>();
        slider_b = transform.Find("Slider_B").gameObject.GetComponent<Slider>();
        slider_red = transform.Find("Slider_red").gameObject.GetComponent<Slider>();
        slider_green = transform.Find("Slider_green").gameObject.GetComponent<Slider>();
        slider_blue = transform.Find("Slider_blue").gameObject.GetComponent<Slider>();
        // 0 and 1 are nudged by 0.001, so the text shows 0.001 or 0.999. This keeps the preview
        // from turning pure grey or black, from which RGBToHSV could not return the hue that
        // SetPreviewHSV keeps.
        slider_s.onValueChanged.AddListener((arg0) =>
        {
            if (arg0 == 0)
            {
                arg0 += 0.001f;
            }
            if (arg0 == 1)
            {
                arg0 -= 0.001f;
            }
            // Setting text from code does not raise onEndEdit, so this does not loop back into the
            // slider.
            slider_s.transform.Find("v1").GetComponent<InputField>().text = arg0.ToString("f3") + string.Empty;
            // op 1 replaces saturation; any other op replaces value.
            SetPreviewHSV(arg0, 1);
        }
            );
        input_s = slider_s.transform.Find("v1").GetComponent<InputField>();
        // Typed text that parses as a float is written to the slider, which clamps it to its range
        // and, if the value changes, runs the listener above. Text that does not parse is left as
        // typed.
        slider_s.transform.Find("v1").GetComponent<InputField>().onEndEdit.AddListener((arg0) => {
            float a = 0;
            if (float.TryParse(arg0, out a))
            {
                slider_s.value = a;
            }
        }
            );

        input_b = slider_b.transform.Find("v1").GetComponent<InputField>();
        slider_b.onValueChanged.AddListener((arg0) => {
            if (arg0 == 0)
            {
                arg0 += 0.001f;
            }
            if (arg0 == 1)
            {
                arg0 -= 0.001f;
            }
            slider_b.transform.Find("v1").GetComponent<InputField>().text = arg0.ToString("f3");
            SetPreviewHSV(arg0, 0);
        }
            );
        slider_b.transform.Find("v1").GetComponent<InputField>().onEndEdit.AddListener((arg0) => {
            float a = 0;
            if (float.TryParse(arg0, out a))
            {
                slider_b.value = a;
            }
        }
            );

        input_red = slider_red.transform.Find("v1").GetComponent<InputField>();
        slider_red.onValueChanged.AddListener((arg0) => {
            if (arg0 == 0)
            {
                arg0 += 0.001f;
            }
            if (arg0 == 1)
            {
                arg0 -= 0.001f;
            }
            slider_red.transform.Find("v1").GetComponent<InputField>().text = arg0.ToString("f3");
            // Each channel checks mat for null: a text, light or UI Text target has none.
            if (mat != null)
            {
                mat.EnableKeyword("_EMISSION");
                // Each emission slider replaces one channel of _EmissionColor and keeps the other
                // two as read back from the material. The new Color has alpha 1.
                mat.SetColor("_EmissionColor", new Color(arg0, mat.GetColor("_EmissionColor").g, mat.GetColor("_EmissionColor").b));
            }
        }
            );
        slider_red.transform.Find("v1").GetComponent<InputField>().onEndEdit.AddListener((arg0) => {
            float a = 0;
            if (float.TryParse(arg0, out a))
            {
                slider_red.value = a;
            }
        }
            );

        input_blue = slider_blue.transform.Find("v1").GetComponent<InputField>();
        slider_blue.onValueChanged.AddListener((arg0) => {
            if (arg0 == 0)
            {
                arg0 += 0.001f;
            }
            if (arg0 == 1)
            {
                arg0 -= 0.001f;
            }
            slider_blue.transform.Find("v1").GetComponent<InputField>().text = arg0.ToString("f3");
            if (mat != null)
            {
                mat.SetColor("_EmissionColor", new Color(mat.GetColor("_EmissionColor").r, mat.GetColor("_EmissionColor").g, arg0));
            }
        }
            );
        slider_blue.transform.Find("v1").GetComponent<InputField>().onEndEdit.AddListener((arg0) => {
            float a = 0;
            if (float.TryParse(arg0, out a))
            {
                slider_blue.value = a;
            }
        }
            );

        input_green = slider_green.transform.Find("v1").GetComponent<InputField>();
        slider_green.onValueChanged.AddListener((arg0) => {
            if (arg0 == 0)
            {
                arg0 += 0.001f;
            }
            if (arg0 == 1)
            {
                arg0 -= 0.001f;
            }
            slider_green.transform.Find("v1").GetComponent<InputField>().text = arg0.ToString("f3");
            if (mat != null)
            {
                mat.SetColor("_EmissionColor", new Color(mat.GetColor("_EmissionColor").r, arg0, mat.GetColor("_EmissionColor").b));
            }
        }
            );
        slider_green.transform.Find("v1").GetComponent<InputField>().onEndEdit.AddListener((arg0) => {
            float a = 0;
            if (float.TryParse(arg0, out a))
            {
                slider_green.value = a;
            }
        }
            );

        //solid
        slider_solid = transform.Find("Slider_solid").GetComponent<Slider>();
        input_solid = slider_solid.transform.Find("v1").GetComponent<InputField>();
        slider_solid.onValueChanged.AddListener((arg0) =>
        {
            if (arg0 == 0)
            {
                arg0 += 0.001f;
            }
            if (arg0 == 1)
            {
                arg0 -= 0.001f;
            }
            slider_solid.transform.Find("v1").GetComponent<InputField>().text = arg0.ToString("f3") + string.Empty;
            if (mat != null)
            {
                mat.EnableKeyword("_EMISSION");
                mat.SetFloat("_Glossiness", arg0);
            }
        }
            );
        slider_solid.transform.Find("v1").GetComponent<InputField>().onEndEdit.AddListener((arg0) => {
            float a = 0;
            if (float.TryParse(arg0, out a))
            {
                slider_solid.value = a;
            }
        }
            );

        //bright
        slider_bright = transform.Find("Slider_bright").gameObject.GetComponent<Slider>();
        input_bright = slider_bright.transform.Find("v1").GetComponent<InputField>();
        slider_bright.onValueChanged.AddListener((arg0) =>
        {
            if (arg0 == 0)
            {
                arg0 += 0.001f;
            }
            if (arg0 == 1)
            {
                arg0 -= 0.001f;
            }
            slider_bright.transform.Find("v1").GetComponent<InputField>().text = arg0.ToString("f3") + string.Empty;
            if (mat != null)
            {
                mat.EnableKeyword("_EMISSION");
                if (mat.HasProperty("_Metallic"))
                {
                    mat.SetFloat("_Metallic", arg0);
                }
                else
                {
                    mat.SetFloat("_SpecColor", arg0);
                }
            }
        }
            );
        slider_bright.transform.Find("v1").GetComponent<InputField>().onEndEdit.AddListener((arg0) => {
            float a = 0;
            if (float.TryParse(arg0, out a))
            {
                slider_bright.value = a;
            }
        }
            );

        // Finishing an edit in any of the four colour fields runs ColorInputChange1, which fills
        // blanks, sets the material's blend mode and updates the preview and HSV sliders.
        input_A.onEndEdit.AddListener((arg0) => {
            ColorInputChange1();
        });
        input_B.onEndEdit.AddListener((arg0) => {
            ColorInputChange1();
        });
        input_R.onEndEdit.AddListener((arg0) => {
            ColorInputChange1();
        });
        input_G.onEndEdit.AddListener((arg0) => {
            ColorInputChange1();
        });

        // The emission sliders and B3, B5 and B6 start hidden. SetColor hides them again for text
        // and light targets, and Cancel shows them all.
        slider_red.gameObject.SetActive(false);
        slider_green.gameObject.SetActive(false);
        slider_blue.gameObject.SetActive(false);
        B3.SetActive(false);
        B5.SetActive(false);
        B6.SetActive(false);

    }
    /// <summary>
    /// Keeps the hue of the preview and replaces one HSV component, then writes the result back
    /// into the 0–255 fields, rounded. Example: an alpha of 0.5 gives 127.5, rounded to 128.
    /// </summary>
    void SetPreviewHSV(float value,int op)
    {
        float h, s, v;
        Color.RGBToHSV(previewImage.color, out h, out s, out v);
        if (op == 1)
        {
            // HSVToRGB gives alpha 1, so the preview's alpha is carried over separately.
            previewImage.color = new Color(Color.HSVToRGB(h, value, v).r, Color.HSVToRGB(h, value, v).g, Color.HSVToRGB(h, value, v).b, previewImage.color.a);
        }
        else {
            previewImage.color = new Color(Color.HSVToRGB(h, s, value).r, Color.HSVToRGB(h, s, value).g, Color.HSVToRGB(h, s, value).b, previewImage.color.a);
        }
        // Rounded, so a typed value shows as typed.
        input_A.text = string.Empty + Mathf.RoundToInt(previewImage.color.a * 255);
        input_R.text = string.Empty + Mathf.RoundToInt(previewImage.color.r * 255);
        input_G.text = string.Empty + Mathf.RoundToInt(previewImage.color.g * 255);
        input_B.text = string.Empty + Mathf.RoundToInt(previewImage.color.b * 255);
    }

    void Update()
    {
        // Each frame the panel's sibling index is set to two less than the child count of the
        // object named "Canvas". With the panel under that Canvas, this puts it just below the
        // last child.
        gameObject.transform.SetSiblingIndex(GameObject.Find("Canvas").transform.childCount-2);
        // Once Confirm sets clos, neither polling nor Tab handling runs.
        if (clos)
        {
            return;
        }
        // At 60 fps deltaTime is about 0.0167. After six frames time is about 0.1002, so the
        // seventh frame resets it and applies, about every 0.117 s.
        if (time < 0.1f)
        {
            time += Time.deltaTime;
        }
        else
        {
            time = 0;
            update_real();
        }

        // Tab moves focus around two rings, s → b → solid → bright → s and R → G → B → A → R. The
        // rings are checked independently.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (input_s.isFocused)
            {
                input_b.Select();
            }
            else if (input_b.isFocused)
            {
                input_solid.Select();
            }
            else if (input_solid.isFocused)
            {
                input_bright.Select();
            }
            else if (input_solid.isFocused)
            {
                input_bright.Select();
            }
            else if (input_bright.isFocused)
            {
                input_s.Select();
            }

            if (input_R.isFocused)
            {
                input_G.Select(); ;
            }
            else if (input_G.isFocused)
            {
                input_B.Select();
            }
            else if (input_B.isFocused)
            {
                input_A.Select();
            }
            else if (input_A.isFocused)
            {
                input_R.Select();
            }

        }
    }

    /// <summary>
    /// Skipped while a field does not hold a whole number (empty or "-" while the user types).
    /// </summary>
    private void update_real()
    {
        int n;
        // n is discarded; the four parses only gate the apply.
        if (!int.TryParse(input_R.text, out n) || !int.TryParse(input_G.text, out n) || !int.TryParse(input_B.text, out n) || !int.TryParse(input_A.text, out n))
        {
            return;
        }
        // ima and aima are set together by SetColor and both cleared by Open, so a UI Text opened
        // through Open skips the swatch.
        if (ima != null)
        {
            // Each field is divided by 255; for example "128" gives about 0.502 and "255" gives 1.
            ima.color = new Color(int.Parse(input_R.text)*1f/ 255f, int.Parse(input_G.text)*1f / 255, int.Parse(input_B.text) * 1f / 255, int.Parse(input_A.text)*1f / 255);
            aima.fillAmount = int.Parse(input_A.text)*1f / 255;
        }
        Color c = new Color(int.Parse(input_R.text) *1f/ 255, int.Parse(input_G.text) *1f/ 255, int.Parse(input_B.text) *1f/ 255, int.Parse(input_A.text) *1f/ 255);
        switch (typString)
        {
            case "text":
                obj.GetComponent<TextMesh>().color = c;
                break; //可选的  
            case "material":
                mat.color = c;
                mat.EnableKeyword("_EMISSION");
                // The metallic or specular value is reapplied from slider_bright on every tick.
                if (mat.HasProperty("_Metallic"))
                {
                    mat.SetFloat("_Metallic", slider_bright.value);
                }
                else {
                    mat.SetColor("_SpecColor", new Color(slider_bright.value, slider_bright.value, slider_bright.value));
                }
                mat.EnableKeyword("_EMISSION");
                // Reading the emission back keeps the three channel sliders in step with the
                // material. A slider whose value changes runs its listener, which writes that
                // channel again, nudged off 0 and 1.
                slider_red.value = mat.GetColor("_EmissionColor").r;
                slider_green.value = mat.GetColor("_EmissionColor").g;
                slider_blue.value = mat.GetColor("_EmissionColor").b;
                break;
            case "light":
                obj.GetComponent<Light>().color = c;
                break;

            default: //可选的  
                // Default branch: the UI Text from Open. An EditObj on its parent also gets the
                // colour as bytes in its dataModel.
                text.color = c;
                if (null != text.transform.parent.GetComponent<EditObj>())
                {
                    // Values outside 0–255 are stored clamped to that range.
                    text.transform.parent.GetComponent<EditObj>().dataModel.color_r = (byte)Mathf.Clamp(int.Parse(input_R.text), 0, 255);
                    text.transform.parent.GetComponent<EditObj>().dataModel.color_g = (byte)Mathf.Clamp(int.Parse(input_G.text), 0, 255);
                    text.transform.parent.GetComponent<EditObj>().dataModel.color_b = (byte)Mathf.Clamp(int.Parse(input_B.text), 0, 255);
                    text.transform.parent.GetComponent<EditObj>().dataModel.color_a = (byte)Mathf.Clamp(int.Parse(input_A.text), 0, 255);
                }
                break;
        }
    }

    public void Confirm()
    {
        
        // clos is set first so Update stops polling, but update_real does not check it, so this
        // final apply still runs.
        clos = true;
        update_real();
        Close();
        // mat is cleared after the apply, so slider listeners no longer touch that material.
        mat = null;
    }

    public void Cancel()
    {
        // Clears clos, so polling resumes if the panel is shown again.
        clos = false;
        if (mat != null)
        {
            // A material target is restored wholesale from the copy taken in SetColor, and its
            // swatch takes the copy's colour.
            mat.CopyPropertiesFromMaterial(tem_mat);
            tem_color_btn.GetComponent<Image>().color = tem_mat.color;
        }
        if (obj != null)
        {
            // Text and light targets get back col, the colour read in SetColor; a material target
            // was handled above.
            switch (typString)
            {
                case "text":
                    obj.GetComponent<TextMesh>().color = col;
                    if (tem_color_btn != null)
                    {
                        tem_color_btn.GetComponent<Image>().color = col;
                    }
                    break;
                case "light":
                    obj.GetComponent<Light>().color = col;
                    if (tem_color_btn != null)
                    {
                        tem_color_btn.GetComponent<Image>().color = col;
                    }
                    break;
            }
        }
        // All optional controls are shown again, so a following "material" SetColor, which does
        // not touch them, finds them visible.
        slider_bright.gameObject.SetActive(true);
        slider_red.gameObject.SetActive(true);
        slider_green.gameObject.SetActive(true);
        slider_blue.gameObject.SetActive(true);
        B2.SetActive(true);
        B3.SetActive(true);
        B5.SetActive(true);
        B6.SetActive(true);
        Close();
        
    }
    public void Reset()
    {
        // Dropping tem_mat makes the next SetColor create a new Standard-shader copy.
        mat = null;
        tem_mat = null;
    if (mat != null)
        {
            mat.CopyPropertiesFromMaterial(tem_mat);
            tem_color_btn.GetComponent<Image>().color = tem_mat.color;
        }
    }
    /// <summary>
    /// Clears every previous target so the default branch of update_real applies to the given Text.
    /// The Text's colour is loaded into the fields as whole numbers.
    /// </summary>
    public void Open(Text text)
    {
        obj = null;
        typString = string.Empty;
        ima = null;
        aima = null;
        mat = null;
        clos = false;
        this.text = text;
        // Values are truncated, not rounded: a channel of 0.5 gives 127.5, stored as 127.
        input_R.text = string.Empty + (int)(text.color.r * 255);
        input_G.text = string.Empty + (int)(text.color.g * 255);
        input_B.text = string.Empty + (int)(text.color.b * 255);
        input_A.text = string.Empty + (int)(text.color.a * 255);
        gameObject.SetActive(true);
    }

    public void Close()
    {
        // Only hides the panel; clos and the target references stay as they are.
        gameObject.SetActive(false);
    }

    public void ColorInputChange1()
    {
        // A blank field or a lone minus sign becomes "0", so the int.Parse calls below get a
        // number.
        if (input_R.text == string.Empty || input_R.text == "-")
        {
            input_R.text = "0";
        }

        if (input_G.text == string.Empty || input_G.text == "-")
        {
            input_G.text = "0";
        }

        if (input_B.text == string.Empty || input_B.text == "-")
        {
            input_B.text = "0";
        }
        if (input_A.text == string.Empty || input_A.text == "-")
        {
            input_A.text = "0";
        }

        // Below full alpha the Standard shader is set to transparent mode, with blending, no depth
        // writes and queue 3000; full alpha returns to opaque mode 0 with depth writes and the
        // shader's own queue (-1).
        if (mat != null && int.Parse(input_A.text) < 255)
        {
            //材质 渲染模式选择
            mat.EnableKeyword("_EMISSION");
            mat.SetFloat("_Mode", 3);
            mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
            mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            mat.SetInt("_ZWrite", 0);
            mat.DisableKeyword("_ALPHATEST_ON");
            mat.DisableKeyword("_ALPHABLEND_ON");
            mat.EnableKeyword("_ALPHAPREMULTIPLY_ON");
            mat.renderQueue = 3000;
        }
        else if (mat != null)
        {
            mat.EnableKeyword("_EMISSION");
            mat.SetFloat("_Mode", 0);
            mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
            mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
            mat.SetInt("_ZWrite", 1);
            mat.DisableKeyword("_ALPHATEST_ON");
            mat.DisableKeyword("_ALPHABLEND_ON");
            mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            mat.renderQueue = -1;
        }
        // The preview is rebuilt from the fields and its saturation and value copied into the
        // sliders; a changed slider runs SetPreviewHSV. Example: 255, 0, 0 gives v = 1, shown as
        // 0.999, preview (0.999, 0, 0), and R still rounds back to 255.
        previewImage.color = new Color(int.Parse(input_R.text) * 1f / 255f, int.Parse(input_G.text) * 1f / 255f, int.Parse(input_B.text) * 1f / 255f, int.Parse(input_A.text) * 1f / 255f);
        float h, s, v;
        Color.RGBToHSV(previewImage.color, out h, out s, out v);
        slider_b.value = v;
        slider_s.value = s;
    }

    /// <summary>
    /// tem_color_btn is set on every call; the snapshot material is made only on the first call,
    /// later calls reuse it and copy the new material in.
    /// </summary>
    public void SetColor(Image _ima,Image _aima,GameObject go,string typ,Material _mat,int op)
    {
        // _ima must not be null, since its object is read before anything else.
        tem_color_btn = _ima.gameObject;
        if (tem_mat == null)
        {
            tem_mat = new Material(Shader.Find("Standard"));
        }
        if (_mat != null)
        {
            tem_mat.CopyPropertiesFromMaterial(_mat);
        }

        obj = go;
        typString = typ;
        ima = _ima;
        aima = _aima;

        // mat is set before the switch. Slider listeners that run there when a value changes
        // therefore write back to this material and not the previous one.
        mat = _mat;
        // Palette.Instatance, when present, receives the material colour through
        // update_image_input.
        if (Palette.Instatance != null && mat != null)
        {
            Palette.Instatance.update_image_input(mat.color);
        }
        switch (typString)
        {
            case "text":
                col = obj.GetComponent<TextMesh>().color;
                slider_bright.gameObject.SetActive(false);
                slider_red.gameObject.SetActive(false);
                slider_green.gameObject.SetActive(false);
                slider_blue.gameObject.SetActive(false);
                B2.SetActive(false);
                B3.SetActive(false);
                B5.SetActive(false);
                B6.SetActive(false);
                break; //可选的  
            case "material":
                col = mat.color;
                slider_solid.value = _mat.GetFloat("_Glossiness");
                if (_mat.HasProperty("_Metallic"))
                {
                    slider_bright.value = _mat.GetFloat("_Metallic");
                }
                else
                {
                    slider_bright.value = _mat.GetColor("_SpecColor").r;
                }
                break;

            case "light":
                col = obj.GetComponent<Light>().color;
                slider_bright.gameObject.SetActive(false);
                slider_red.gameObject.SetActive(false);
                slider_green.gameObject.SetActive(false);
                slider_blue.gameObject.SetActive(false);
                B2.SetActive(false);
                B3.SetActive(false);
                B5.SetActive(false);
                B6.SetActive(false);
                break; //可选的 
        }
        // The fields are filled by truncation; for a material target col is its main colour.
        input_R.text = string.Empty + (int)(col.r*255);
        input_G.text = string.Empty + (int)(col.g*255);
        input_B.text = string.Empty + (int)(col.b*255);
        input_A.text = string.Empty + (int)(col.a*255);

        previewImage.color = new Color(col.r, col.g, col.b, col.a);
        float h, s, v;
        Color.RGBToHSV(previewImage.color, out h, out s, out v);
        // Assigning value then saturation runs their listeners when the values change, which may
        // rewrite the four fields rounded.
        slider_b.value = v;
        slider_s.value = s;
        // Only op 1 shows the panel and resumes polling. Other values load the target and leave
        // visibility and clos unchanged.
        if (op == 1)
        {
            clos = false;
            gameObject.SetActive(true);
        }
    }
}
