/*
 * Builds a panel that lists a selected object's mesh renderers and their materials, and points the
 * shared material and color buttons at whichever material is picked. SetOBJ clears the previous
 * rows and adds a row for the object itself. SetTransform then walks up to four levels of
 * descendants and adds one indented row per renderer. Each row goes through SetMaterial, which
 * appends that renderer's materials to materList and creates one hidden toggle per new material,
 * stored under the row in item_objlist. Clicking a row expands it through show_subitem, and
 * clicking a toggle highlights the owning object and sets mat and initMat, which SetReplace and
 * ColorWindow later edit. Button interactability follows HierarchyUI's attribute event, except
 * while the template object is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompileUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to this component, so other scripts reach the panel without a scene lookup.
    /// </summary>
    public static CompileUI Instance;

    public static Material staticMat;
    private GameObject parentGO;
    private GameObject gameObj;
    private GameObject gridObj;

    private GameObject materialButton;
    private GameObject attributeToggle;

    private GameObject item;

    private RawImage rawIma;
    private Button colorButton;
    private Image colorAImage;
    public Material mSimpleMat;   // Simple 材质（默认属性材质）
    public Material mDefaultMat;   // 白色默认外边框

    public Shader RimLightShader;  // 轮廓光着色器

    private SkinnedMeshRenderer mSkin;

    private Color mColor;

    private Shader mShader;
    /// <summary>
    /// The currently selected material: SetOBJ sets it to the first listed material and a toggle
    /// click sets it to its own entry; SetReplace writes textures into it.
    /// </summary>
    private Material mat;

    /// <summary>
    /// The material passed to ColorWindow.SetColor; it is kept equal to mat on selection, but
    /// SetMaterial also overwrites it with the first material of each renderer it processes.
    /// </summary>
    private Material initMat;

    Texture tex;
    private ToggleGroup tg;
    private Toggle toggle;

    public GameObject curren_click;

    /// <summary>
    /// Every material toggle for the current object, in materList order, so toggle i belongs to
    /// materList[i]; SetMaterial relies on ObjList.Count being the first materList index that still
    /// has no toggle.
    /// </summary>
    private List<GameObject> ObjList=new List<GameObject>();
  /// <summary>
  /// One entry per material of every listed renderer that has a MeshFilter, accumulated across all
  /// rows until the next reset.
  /// </summary>
  private List<MaterialData> materList = new List<MaterialData>();
    private Dictionary<int, Material> rawDic = new Dictionary<int, Material>();
   /// <summary>
   /// Maps each hierarchy row to the material toggles created for it; the keys are the row objects
   /// that Relest and SetOBJ destroy.
   /// </summary>
   public Dictionary<GameObject , List< GameObject >> item_objlist =new Dictionary<GameObject , List<GameObject >>();
    
    public ShowGameobj showGameobj;
    public  Color RimColor=new Color(0.2f, 0.8f, 10.6f,1f);

    /// <summary>
    /// These saved states are restored when a non-template object is clicked after the template
    /// disabled both buttons.
    /// </summary>
    bool materialButtonshow;//判断公共按钮是否启用
    bool colorButtonshow;//判断公共按钮是否启用
    /// <summary>
    /// Becomes true when the object named "AR模板" is clicked, and false when any other object is
    /// clicked.
    /// </summary>
    bool isTemplate;// the template was clicked last, so its lock is not saved again



    private void Awake()
    {
        // The child paths below must exist under this object, or Find returns null and the
        // GetComponent calls throw.
        parentGO = gameObject;
        Instance = parentGO.GetComponent<CompileUI>();
        gridObj = parentGO.transform.Find("Mask/Grid").gameObject;


        materialButton = parentGO.transform.Find("MaterialButton").gameObject;
        attributeToggle = parentGO.transform.Find("Mask/Grid/AttributeToggle").gameObject;

        item = parentGO.transform.Find("Mask/Grid/item").gameObject;

        toggle = parentGO.transform.Find("Toggle").GetComponent<Toggle>();
        toggle.isOn = false;
        colorButton = parentGO.transform.Find("ColorButton").GetComponent<Button>();
        colorAImage = parentGO.transform.Find("ColorButton/ABack/Image").GetComponent<Image>();
        // item_objlist and ObjList are still empty at this point, so this mainly activates the
        // panel.
        Relest();
    }


    /// <summary>
    /// Subscribes to the selection and attribute events and snapshots the current button states
    /// before any template click can override them.
    /// </summary>
    private void Start()
    {
        HierarchyUI.Instance.ChangeAttributeEvent += SetSate;
        contentButtonObj.SingleClickButtonObjEvent += SingleClickButtonObj;
        materialButtonshow = materialButton.GetComponent<Button>().interactable;
        colorButtonshow = colorButton.GetComponent<Button>().interactable;
        colorButton.onClick.AddListener(delegate
        {
            test_global._a("nzq.ColorWindow_op", "active", null);
            // The color button opens ColorWindow in mode 1, whereas SetOBJ calls it with 0,
            // editing initMat on the current object.
            ColorWindow.Instance.SetColor(colorButton.GetComponent<Image>(), colorAImage, gameObj, "material",
                initMat, 1);
        });
        materialButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            // rawIma is assigned only here, so SetReplace changes nothing until the material
            // button has been clicked at least once.
            rawIma = materialButton.transform.Find("Image").GetComponent<RawImage>();
            initMat = mat;
            ProjectUI.Instance.GetTexture();
            SelectSpritetUI.Instance.SetTexture(null, string.Empty, null, null, false);
            SelectSpritetUI.Instance.findInputField.text = null;
        });
    }

    /// <summary>
    /// Both events are raised by other objects, so the handlers are removed to stop callbacks
    /// reaching this destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        HierarchyUI.Instance.ChangeAttributeEvent -= SetSate;
        contentButtonObj.SingleClickButtonObjEvent -= SingleClickButtonObj;
    }

    /// <summary>
    /// Applies the attribute state to both buttons and to the object's ShowGameobj flag. It then
    /// re-saves the states, so a later non-template click restores this value rather than an older
    /// one.
    /// </summary>
    void SetSate(bool info)
    {
        materialButton.GetComponent<Button>().interactable=info;
        colorButton.GetComponent<Button>().interactable=info;
        showGameobj.mShow = info;
        materialButtonshow = materialButton.GetComponent<Button>().interactable;
        colorButtonshow = colorButton.GetComponent<Button>().interactable;

    }


    /// <summary>
    /// Example: both buttons on, template clicked, so true is saved and both turn off; template
    /// clicked again skips the snapshot, so the saved true is not replaced by the forced false;
    /// another object clicked restores true.
    /// </summary>
    void SingleClickButtonObj(GameObject go)
    {
        if (go == null) return;
        if (go.name == "AR模板")
        {
            if (!isTemplate)
            {
                materialButtonshow = materialButton.GetComponent<Button>().interactable;
                colorButtonshow = colorButton.GetComponent<Button>().interactable;
            }
            isTemplate = true;

            materialButton.GetComponent<Button>().interactable = false;
            colorButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            isTemplate = false;
            materialButton.GetComponent<Button>().interactable = materialButtonshow;
            colorButton.GetComponent<Button>().interactable = colorButtonshow;
        }
    }
    private void Update()
    {
        if (TransformUI.Instance != null)
        {
        }
    }



    /// <summary>
    /// Removes every row and toggle and empties the lists, leaving the panel active and ready for
    /// SetOBJ.
    /// </summary>
    public void Relest()
    {
        // The row keys are copied out first, then destroyed, and the dictionary is cleared
        // afterwards.
        List<GameObject> list = new List<GameObject>();
        foreach (var item in item_objlist)
        {
            list.Add(item.Key);
        }

        while (list.Count > 0)
        {
            Destroy(list[0]);
            list.RemoveAt(0);
        }

        list.Clear();
        item_objlist.Clear();
        parentGO.SetActive(true);
        // Toggles are destroyed through ObjList, as they are separate grid children, not children
        // of the rows.
        foreach (var item in ObjList)
        {
            Destroy(item);
        }
        ObjList.Clear();
        materList.Clear();
    }

    public void OnEnable()
    {
       
    }


    /// <summary>
    /// Rebuilds the panel for go. The steps are: ensure it has a ShowGameobj, clear the old rows,
    /// set the sync toggle, list the root and its descendants, then select the first material.
    /// </summary>
    public void SetOBJ(GameObject go)
    {
        // Selecting the same object again keeps the existing rows and selection.
        if (this.gameObj == go) return;
        ShowGameobj show = null;
        show = go.GetComponent<ShowGameobj>();
        // A new ShowGameobj starts shown; an existing one keeps its own mShow.
        if (show == null)
        {
            show = go.AddComponent<ShowGameobj>();
            show.mShow = true;
        }

        this.showGameobj = show;
        List<GameObject> list = new List<GameObject>();
        foreach (var item in item_objlist)
        {
            list.Add(item.Key);
        }

        while (list.Count > 0)
        {
            Destroy(list[0]);
            list.RemoveAt(0);
        }

        list.Clear();
        item_objlist.Clear();
        this.gameObj = go;
        parentGO.SetActive(true);
        foreach (var item in ObjList)
        {
            Destroy(item);
        }

        ObjList.Clear();
        // The sync toggle follows a child named "synchro:false" or "synchro:true"; with neither,
        // it keeps its previous value.
        if (go.transform.Find("synchro:false") != null)
        {
            toggle.isOn = false;
        }
        else if (go.transform.Find("synchro:true") != null)
        {
            toggle.isOn = true;
        }

        materList.Clear();


        // The root gets a row only if it has both a MeshRenderer and a MeshFilter; its descendants
        // are listed either way.
        if (go.GetComponent<MeshRenderer>() && go.GetComponent<MeshFilter>())
        {
            // The button shows the first material's color fully opaque, and the alpha is shown
            // separately through colorAImage's fill.
            colorButton.GetComponent<Image>().color = new Color(go.GetComponent<MeshRenderer>().materials[0].color.r,
                go.GetComponent<MeshRenderer>().materials[0].color.g,
                go.GetComponent<MeshRenderer>().materials[0].color.b, 1);
            // The fill is updated only for this shader; for any other shader it keeps the value
            // from the previous object.
            if (go.GetComponent<MeshRenderer>().materials[0].shader == Shader.Find("Standard (Specular setup)2"))
            {
                colorAImage.fillAmount = go.GetComponent<MeshRenderer>().materials[0].color.a;
            }

            var gameobj = GameObject.Instantiate(item);
            gameobj.SetActive(true);
            gameobj.name = go.name;
            gameobj.transform.Find("lev").GetComponent<Text>().resizeTextForBestFit = true;
            gameobj.transform.Find("lev").GetComponent<Text>().text = "父:";
            gameobj.transform.Find("name").GetComponent<Text>().resizeTextForBestFit = true;
            gameobj.transform.Find("name").GetComponent<Text>().text = go.name;
            gameobj.transform.SetParent(gridObj.transform);

            // The closure captures this row, so its click expands or collapses this row's own
            // material toggles.
            gameobj.GetComponent<Button>().onClick.AddListener(delegate { show_subitem(gameobj); });
            SetMaterial(go.GetComponent<MeshRenderer>().materials, go, gameobj);
        }

        SetTransform(go);

        // At least one toggle means materList is non-empty, so the first material becomes the
        // default selection. Example: a root with two materials and a child with one gives toggles
        // "1", "2" and "3", and "1" is selected.
        if (ObjList.Count >= 1)
        {
            materialButton.transform.Find("Image").GetComponent<RawImage>().texture=materList[0].mat.mainTexture;
            colorButton.GetComponent<Image>().color=materList[0].mat.color;
            mat = materList[0].mat;
            initMat = mat;
            if (ColorWindow.Instance != null)
            {
                ColorWindow.Instance.Reset();
                ColorWindow.Instance.SetColor(colorButton.GetComponent<Image>(), colorAImage, gameObj, "material",
                    initMat, 0);
            }
        }
    }



    /// <summary>
    /// Adds a row for each renderer below go. Indentation grows by 10 per depth, and the label runs
    /// from "子:" to "子4:". Below the first level, the search descends only through objects that
    /// lack a MeshRenderer and MeshFilter pair.
    /// </summary>
    private void SetTransform(GameObject go)
    {
        foreach (Transform child in go.transform)
        {
            // A child named DrawLine on layer 11 is skipped together with all of its descendants.
            if (child.name == "DrawLine" && child.gameObject.layer == 11)
            {
            
            }
            else
            {
                // At this first level a MeshRenderer alone is enough for a row; SetMaterial still
                // adds no materials if the MeshFilter is missing.
                if (child.GetComponent<MeshRenderer>())
                {
                    var gameobj = GameObject.Instantiate(item);
                    gameobj.SetActive(true);
                    gameobj.name = go.name;
                    gameobj.transform.Find("lev").GetComponent<Text>().resizeTextForBestFit = true;
                    // The label and name are moved right in world units, so deeper rows appear
                    // indented in the grid.
                    gameobj.transform.Find("lev").position = new Vector3(gameobj.transform.Find("lev").position.x + 10f,
                        gameobj.transform.Find("lev").position.y, gameobj.transform.Find("lev").position.z);
                    gameobj.transform.Find("lev").GetComponent<Text>().text = "子:";
                    gameobj.transform.Find("name").GetComponent<Text>().resizeTextForBestFit = true;
                    gameobj.transform.Find("name").position = new Vector3(
                        gameobj.transform.Find("name").position.x + 10f,
                        gameobj.transform.Find("name").position.y, gameobj.transform.Find("name").position.z);
                    gameobj.transform.Find("name").GetComponent<Text>().text = child.name;
                    gameobj.transform.SetParent(gridObj.transform);
                    gameobj.GetComponent<Button>().onClick.AddListener(delegate { show_subitem(gameobj); });
                    SetMaterial(child.GetComponent<MeshRenderer>().materials, child.gameObject, gameobj);
                }

                // A first-level child's children are scanned whether or not that child had its own
                // row.
                if (child.transform.childCount > 0)
                {
                    foreach (Transform items in child)
                    {
                        // A renderer found here ends the descent on this branch; only objects
                        // without one are searched a level deeper.
                        if (items.GetComponent<MeshRenderer>() && items.GetComponent<MeshFilter>())
                        {
                            var gameobj = GameObject.Instantiate(item);
                            gameobj.SetActive(true);
                            gameobj.name = go.name;
                            gameobj.transform.Find("lev").GetComponent<Text>().resizeTextForBestFit = true;
                            gameobj.transform.Find("lev").position = new Vector3(
                                gameobj.transform.Find("lev").position.x + 20f,
                                gameobj.transform.Find("lev").position.y, gameobj.transform.Find("lev").position.z);
                            gameobj.transform.Find("lev").GetComponent<Text>().text = "子2:";
                            gameobj.transform.Find("name").GetComponent<Text>().resizeTextForBestFit = true;
                            gameobj.transform.Find("name").position = new Vector3(
                                gameobj.transform.Find("name").position.x + 20f,
                                gameobj.transform.Find("name").position.y, gameobj.transform.Find("name").position.z);

                            gameobj.transform.Find("name").GetComponent<Text>().text = child.name;
                            gameobj.transform.SetParent(gridObj.transform);
                            gameobj.GetComponent<Button>().onClick.AddListener(delegate { show_subitem(gameobj); });
                            SetMaterial(items.GetComponent<MeshRenderer>().materials, items.gameObject, gameobj);
                        }
                        else
                        {
                            foreach (Transform items2 in items)
                            {
                                if (items2.GetComponent<MeshRenderer>() && items2.GetComponent<MeshFilter>())
                                {
                                    var gameobj = GameObject.Instantiate(item);
                                    gameobj.SetActive(true);
                                    gameobj.name = go.name;
                                    gameobj.transform.Find("lev").GetComponent<Text>().resizeTextForBestFit = true;
                                    gameobj.transform.Find("lev").position = new Vector3(
                                        gameobj.transform.Find("lev").position.x + 30f,
                                        gameobj.transform.Find("lev").position.y,
                                        gameobj.transform.Find("lev").position.z);
                                    gameobj.transform.Find("lev").GetComponent<Text>().text = "子3:";
                                    gameobj.transform.Find("name").GetComponent<Text>().resizeTextForBestFit = true;
                                    gameobj.transform.Find("name").position = new Vector3(
                                        gameobj.transform.Find("name").position.x + 30f,
                                        gameobj.transform.Find("name").position.y,
                                        gameobj.transform.Find("name").position.z);

                                    gameobj.transform.Find("name").GetComponent<Text>().text = items.name;
                                    gameobj.transform.SetParent(gridObj.transform);
                                    gameobj.GetComponent<Button>().onClick
                                        .AddListener(delegate { show_subitem(gameobj); });
                                    SetMaterial(items2.GetComponent<MeshRenderer>().materials, items2.gameObject,
                                        gameobj);
                                }
                                else
                                {
                                    foreach (Transform items3 in items2)
                                    {
                                        if (items3.GetComponent<MeshRenderer>() && items3.GetComponent<MeshFilter>())
                                        {
                                            var gameobj = GameObject.Instantiate(item);
                                            gameobj.SetActive(true);
                                            gameobj.name = go.name;
                                            gameobj.transform.Find("lev").GetComponent<Text>()
                                                .resizeTextForBestFit = true;
                                            gameobj.transform.Find("lev").position = new Vector3(
                                                gameobj.transform.Find("lev").position.x + 40f,
                                                gameobj.transform.Find("lev").position.y,
                                                gameobj.transform.Find("lev").position.z);
                                            gameobj.transform.Find("lev").GetComponent<Text>().text = "子4:";
                                            gameobj.transform.Find("name").GetComponent<Text>()
                                                .resizeTextForBestFit = true;
                                            gameobj.transform.Find("name").position = new Vector3(
                                                gameobj.transform.Find("name").position.x + 40f,
                                                gameobj.transform.Find("name").position.y,
                                                gameobj.transform.Find("name").position.z);

                                            gameobj.transform.Find("name").GetComponent<Text>().text = items2.name;
                                            gameobj.transform.SetParent(gridObj.transform);
                                            gameobj.GetComponent<Button>().onClick
                                                .AddListener(delegate { show_subitem(gameobj); });
                                            SetMaterial(items3.GetComponent<MeshRenderer>().materials,
                                                items3.gameObject, gameobj);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }


  

    /// <summary>
    /// Works as an accordion: the "clicked" tag marks the expanded row, and its "rota" arrow is at
    /// 0 degrees when open and 90 when closed. Expanding one row hides every other row's toggles.
    /// The final loop then collapses the other rows' tags and arrows.
    /// </summary>
    private void show_subitem(GameObject key)
    {
        if (key == null) return;
        // A second click on an expanded row collapses it and hides its toggles.
        if (key.tag == "clicked")
        {
            key.tag = "Untagged";
               List<GameObject> ob_list=new List<GameObject>();
               if (item_objlist.TryGetValue(key, out ob_list))
               {
                   if (ob_list != null)
                   {
                       for (int i = 0; i < ob_list.Count; i++)
                       {
                           ob_list[i].SetActive(false);
                       }
                   }
               }

            key.transform.Find("rota").localEulerAngles = new Vector3(0, 0, 90);
        }
        else
        {
          
            key.tag = "clicked";
               key.transform.Find("rota").localEulerAngles = new Vector3(0, 0,0);
               // Other rows' toggles are hidden before this row's toggles are shown, so only one
               // list is visible at a time.
               foreach (var it in item_objlist)
               {
                   if (it.Value != null)
                   {
                    for (int i = 0; i < it.Value.Count; i++)
                    {
                        if (key!=it.Key)
                        {
                            it.Value[i].SetActive(false);
                        }
                       
                    }
                   }

                   }

               List<GameObject> list=new List<GameObject>();
               if (item_objlist.TryGetValue(key, out list) )
               {
                   if (list != null)
                   {
                       for (int i = 0; i < list.Count; i++)
                       {
                           list[i].SetActive(true);
                       }
                   }
               }
        }
        
        // Runs in both branches; rows without a "rota" child keep their tag reset but have no
        // arrow to turn.
        foreach (var item2 in item_objlist)
        {
            if (key!=item2.Key)
            {
                item2.Key.transform.tag = "Untagged";
                if (item2.Key.transform.Find("rota")!=null)
                {
                    item2.Key.transform.Find("rota").localEulerAngles = new Vector3(0, 0, 90);
                }
    
            }
        }

    }

    //读取物体所有材质的信息
    private void SetMaterial(Material[] matList, GameObject obj, GameObject itemkey)
    {
        
           
        // Records each material of one renderer in materList and creates a toggle for each new
        // entry. The toggle list is filed under the row itemkey, which show_subitem then shows or
        // hides.
        rawDic.Clear();
        foreach (var item in matList)
        {

            MaterialData data = new MaterialData();
            data.mat = item;
            data.obj = obj;
            // A renderer without a MeshFilter adds nothing, so its row gets an empty toggle list.
            if (obj.GetComponent<MeshFilter>() == null) continue;
            materList.Add(data);
            initMat = matList[0];
        }
        


        List<GameObject> subitem=new List<GameObject>();
        // Starting at ObjList.Count creates toggles only for the entries this call added. Example:
        // with 2 toggles and 5 entries, indices 2 to 4 get toggles named "3", "4" and "5".
        for (int i = ObjList.Count; i < materList.Count; i++)
        {
            var gameobj = GameObject.Instantiate(attributeToggle);

            gameobj.SetActive(true);
            // The 1-based index in the name is how the click handler finds its entry, through
            // int.Parse(name) - 1.
            gameobj.name = (i + 1).ToString();
            gameobj.transform.Find("Label").GetComponent<Text>().resizeTextForBestFit = true;
            gameobj.transform.Find("Label").GetComponent<Text>().text = "材质:" + (materList[i].mat.name) + (i + 1);
            // Toggles start hidden and appear only when their row is expanded.
            gameobj.SetActive(false);

            gameobj.GetComponent<Button>().onClick.AddListener(delegate
            {
                // Every toggle's alpha is reset to 1 and then this one is set to 0.3, which marks
                // the selected material.
                foreach (var it in item_objlist)
                {
                    if (it.Value != null)
                    {
                        for (int j = 0; j < it.Value.Count; j++)
                        {
                            it.Value[j].GetComponent<Image>().color = new Color(it.Value[j].GetComponent<Image>().color.r,
                                it.Value[j].GetComponent<Image>().color.g,
                                it.Value[j].GetComponent<Image>().color.b, 1f);
                        }
                    }

                }
                
                
                
                
                gameobj.GetComponent<Image>().color = new Color(gameobj.GetComponent<Image>().color.r, gameobj.GetComponent<Image>().color.g,
                    gameobj.GetComponent<Image>().color.b, 0.3f);
                // Both branches highlight the owning object and select this material for the
                // buttons and for mat and initMat; only the first clears existing highlights
                // before adding.
                if (materList[int.Parse(gameobj.name) - 1].obj!=null)
                {
                    if (materList[int.Parse(gameobj.name) - 1].obj.GetComponent<VelleLix.HighLight>() ==
                        null)
                    {
                        VelleLix.HighLight.Removeall(gameobj);
                        VelleLix.HighLight.Add(materList[int.Parse(gameobj.name) - 1].obj);
                        materialButton.transform.Find("Image").GetComponent<RawImage>().texture =
                            materList[int.Parse(gameobj.name) - 1].mat.mainTexture;
                        colorButton.GetComponent<Image>().color =
                            materList[int.Parse(gameobj.name) - 1].mat.color;
                        mat = materList[int.Parse(gameobj.name) - 1].mat;
                        initMat = mat;
                    }
                    else
                    {
                        VelleLix.HighLight.Add(materList[int.Parse(gameobj.name) - 1].obj);
                        materialButton.transform.Find("Image").GetComponent<RawImage>().texture =
                            materList[int.Parse(gameobj.name) - 1].mat.mainTexture;
                        colorButton.GetComponent<Image>().color =
                            materList[int.Parse(gameobj.name) - 1].mat.color;
                        mat = materList[int.Parse(gameobj.name) - 1].mat;
                        this.initMat = mat;
                    }
                }
            });
            subitem.Add(gameobj);
       gameobj.transform.SetParent(gridObj.transform);
        ObjList.Add(gameobj);
        }

        // If the same row were passed twice, the first toggle list is kept.
        if (!item_objlist.ContainsKey(itemkey))
        {
            item_objlist.Add(itemkey, subitem);
        }

    }

    /// <summary>
    /// Always returns 1, whatever key is.
    /// </summary>
    public int GetMaterial(GameObject key)
    {
        return 1;

    }

    /// <summary>
    /// Cycles the material's red emission: every 0.1 seconds red rises by 0.1 until it reaches 1,
    /// then drops back to 0. The loop runs until _mat compares equal to null.
    /// </summary>
    private IEnumerator SetEmission(Material _mat)
    {
        float red = 0f;
        while (_mat != null)
        {
            yield return new WaitForSeconds(0.1f);
            if (red < 1f)
            {
                red += 0.1f;
            }
            else
            {
                red = 0f;
            }
            _mat.SetColor("_EmissionColor", new Color(red, 0f, 0f));
        }
    }



    /// <summary>
    /// Puts the chosen texture on both the preview image and mat. mainTexture is _tex itself, so
    /// the rename changes _tex's own name; for example, "wood" becomes "wood_textured".
    /// </summary>
    public void SetReplace(Texture _tex)
    {
        if (_tex != null && rawIma != null)
        {
            rawIma.texture = _tex;
            mat.mainTexture = _tex;
            mat.mainTexture.name = _tex.name + "_textured";
        }
        else
        {
            // A null texture clears both the preview and mat's texture, again only once rawIma has
            // been set.
            if (rawIma != null)
            {
                rawIma.texture = null;
                mat.mainTexture = null;
            }
        }
    }

    /// <summary>
    /// Pairs a material with the object that renders it, so a toggle click can both highlight the
    /// owner and select the material.
    /// </summary>
    private class MaterialData
    {
        public Material mat;
        public GameObject obj;
        public MaterialData()
        {

        }
    }
}
