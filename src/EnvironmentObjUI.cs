/*
 * Builds a two-level category browser with tag slots and a paged grid of product cards, fetching
 * category pages and per-product details through HTTP form posts. Awake caches scene references
 * and wires the payment-confirm buttons. SetStart and SetTypeButton create one top-level button
 * per typeStrDic key plus reusable pools of subcategory and tag objects, and SetTypeButtonIE fills
 * those pools for the chosen type and requests its first subcategory's goods. SetGoodsCategory
 * posts the category, effect filter and page, grows the goodsObjList card pool, updates TotalPage
 * (which drives the Turning pager), then runs SetImageWWW for each returned item in turn to load
 * details, price text, an optional audio preview and a cached icon. Many paths call
 * StopAllCoroutines before starting a new request, so any list, icon or audio coroutine running on
 * this component is cut off.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
using TurningNamespace;

public class EnvironmentObjUI : MonoBehaviour
{
    private List<string> typeStr;
    /// <summary>
    /// Both URLs are built in Awake from EditProjectUI.url_ip plus a GetTable game entry; the
    /// session token is appended at each request.
    /// </summary>
    private string goodUrl = string.Empty;
    private string productUrl = string.Empty;

    /// <summary>
    /// Set in Awake to this component, so the most recently awakened instance is the one reachable
    /// here.
    /// </summary>
    public static EnvironmentObjUI Instance;
    [HideInInspector]
    private List<GameObject> gameObjList = new List<GameObject>();
    [HideInInspector]
    private List<GameObject> tagObjList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> goodsObjList = new List<GameObject>();
    [HideInInspector]
    public TurningNamespace.Turning turning;
    /// <summary>
    /// Holds 1 while SetGoodsCategory is running and -1 once it finishes.
    /// </summary>
    private int requestState = -1;
    /// <summary>
    /// Page number sent to the server; the setters below reset it to 0 when it falls outside the
    /// known page range.
    /// </summary>
    public int mCurrentPage = 1;

    /// <summary>
    /// 文件总数
    /// </summary>
    private int fileInt;
    /// <summary>
    /// 获取类型
    /// </summary>
    private int animation;
    /// <summary>
    /// 是否刷新
    /// </summary>
    private bool isRefresh;
    /// <summary>
    /// 按钮名称
    /// </summary>
    private string buttonName;
    /// <summary>
    /// 初始化字符串
    /// </summary>
    private string strInit;
    /// <summary>
    /// Subcategory buttons of the currently open type. It is static and cleared in Awake, and the
    /// unfold button only acts when it holds more than 10 entries.
    /// </summary>
    public static List<GameObject> goList = new List<GameObject>();
    /// <summary>
    /// Subcategory data of the currently open type; its Count sets how many 22-unit rows the
    /// expanded background needs.
    /// </summary>
    private static List<DataBase.LableContent> _strList = new List<DataBase.LableContent>();

    private Dictionary<string, List<DataBase.LableContent>> typeStrDic; //<类型名称,<类型>>
    private Dictionary<GameObject, List<GameObject>> typeObjDic; //<父按钮,<子按钮>>
    private Dictionary<string, List<GameObject>> contentDic;

    private GameObject parentGO;
    private GameObject videoObj;
    private GameObject typeAGrid;
    private GameObject typeBGrid;
    private GameObject tagBGrid;
    private GameObject effectGrid;
    private GameObject couGridObj;
    private GameObject locationPathGrid;
    private GameObject contentGrid;
    private GameObject typeAParentObj;
    private GameObject typeBParentObj;
    private GameObject tagBParentObj;
    private GameObject effectObj1;
    private GameObject effectObj2;
    private GameObject effectObj3;
    private GameObject location1Obj;
    private GameObject location2Obj;
    private GameObject location3Obj;
    private GameObject separatorObj;
    private GameObject contentMask;
    private GameObject contentParentObj;
    /// <summary>
    /// Grid position saved by Release and restored by Init, so the scroll offset survives hiding
    /// and reopening the panel.
    /// </summary>
    private Vector3 vecPosition;
    private Image typeBBackImage;
    private Button unfoldButton;
    private Scrollbar scrollbar;
    private ScrollRect scroll;
    private GameObject payconfirm;
    /// <summary>
    /// Payment dialog, loaded from the asset bundle manager on the first click of a paid product
    /// and reused afterwards.
    /// </summary>
    private GameObject m_PayConfirmObj;

    public string categoryId;
    public string CategoryId
    {
        get { return categoryId; }
        // Null or empty values are ignored. When the id changes and a page count is known, the
        // pager is rebuilt: with mCurrentPage 7 and mTotalPage 5 the page falls back to 0 and the
        // pager starts at 1 of 5, while page 3 of 5 gives Init(3, 5).
        set 
        {
            if(string.IsNullOrEmpty(value))
            {
                return;
            }
            string tmpId = categoryId;
            categoryId = value;
            if (tmpId != categoryId && mTotalPage > 0)
            {
                if (mCurrentPage > mTotalPage)
                {
                    mCurrentPage = 0;
                    turning.Init(1, mTotalPage);
                    turning.SetButtonCount(6);
                }
                else if (mCurrentPage < 0)
                {
                    mCurrentPage = 0;
                    turning.Init(1, mTotalPage);
                    turning.SetButtonCount(6);
                }
                else
                {
                    turning.Init(mCurrentPage, mTotalPage);
                    turning.SetButtonCount(6);
                }
            }
        }
    }
    private int mTotalPage;
    public int TotalPage
    {
        get { return mTotalPage; }
        // A value of 0 or less clears both counters and resets the pager. Otherwise the pager is
        // rebuilt only when the total actually changes; for example, a total going from 3 to 5
        // while on page 2 gives Init(2, 5), and a total shrinking to 4 while on page 6 resets the
        // page to 0 and starts the pager at 1.
        set
        {
            if( value <= 0)
            {
                mCurrentPage = 0;
                mTotalPage = 0;
                turning.Rest();
                return;
            }
            int tmpPage = mTotalPage;
            mTotalPage = value;
            if (tmpPage != mTotalPage)
            {
                if (mCurrentPage > mTotalPage)
                {
                    mCurrentPage = 0;
                    turning.Init(1, mTotalPage);
                    turning.SetButtonCount(6);
                }
                else if (mCurrentPage < 0)
                {
                    mCurrentPage = 0;
                    turning.Init(1, mTotalPage);
                    turning.SetButtonCount(6);
                }
                else
                {
                    turning.Init(mCurrentPage, mTotalPage);
                    turning.SetButtonCount(6);
                }
            }
        }
    }
    /// <summary>
    /// The static lists are cleared first so leftovers from an earlier instance are dropped. Every
    /// Find below is followed by .gameObject or GetComponent, so a missing path in the scene throws
    /// here and leaves the panel without its references.
    /// </summary>
    void Awake()
    {
        goList.Clear();
        _strList.Clear();
        parentGO = gameObject;
        Instance = parentGO.GetComponent<EnvironmentObjUI>();

        payconfirm = GameObject.Find("payconfirm").gameObject;

        typeAGrid = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TypeAGrid").gameObject;
        typeBGrid = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TypeBGrid").gameObject;
        tagBGrid = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TagGrid").gameObject;
        effectGrid = parentGO.transform.Find("Mask/Grid/TypeContentGrid/EffectGrid").gameObject;
        locationPathGrid = parentGO.transform.Find("Mask/Grid/LocationPathGrid").gameObject;
        contentGrid = parentGO.transform.Find("Mask/Grid/ContentMask/ContentGrid").gameObject;
        contentMask = parentGO.transform.Find("Mask/Grid/ContentMask").gameObject;
        couGridObj = parentGO.transform.Find("Mask/Grid").gameObject;
		
        typeAParentObj = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TypeAGrid/TypeAButton").gameObject;
        typeBParentObj = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TypeBGrid/TypeBButton").gameObject;
        tagBParentObj = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TagGrid/TagButton").gameObject;
        
        effectObj1 = parentGO.transform.Find("Mask/Grid/TypeContentGrid/EffectGrid/EffectToggle1").gameObject;
        effectObj2 = parentGO.transform.Find("Mask/Grid/TypeContentGrid/EffectGrid/EffectToggle2").gameObject;
        effectObj3 = parentGO.transform.Find("Mask/Grid/TypeContentGrid/EffectGrid/EffectToggle3").gameObject;

        location1Obj = parentGO.transform.Find("Mask/Grid/LocationPathGrid/Location1").gameObject;
        location2Obj = parentGO.transform.Find("Mask/Grid/LocationPathGrid/Location2").gameObject;
        location3Obj = parentGO.transform.Find("Mask/Grid/LocationPathGrid/Location3").gameObject;
        separatorObj = parentGO.transform.Find("Mask/Grid/LocationPathGrid/SeparatorObj").gameObject;
        contentParentObj = parentGO.transform.Find("Mask/Grid/ContentMask/ContentGrid/ContentParent").gameObject;
        typeBBackImage = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TypeBBackImage").GetComponent<Image>();
        unfoldButton = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TypeBGrid/UnfoldButton").GetComponent<Button>();
        vecPosition = Vector3.zero;
        scrollbar = parentGO.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        scroll = parentGO.transform.Find("Mask/ContentImage").GetComponent<ScrollRect>();
        turning = parentGO.transform.Find("Mask/Grid/PageGrid").GetComponent<Turning>();
        // Unsubscribed in OnDestroy with an equal delegate for the same target and method, which
        // is enough for removal.
        DataBase.DataObjEvent += new DataBase.DataEventHandler(ButtonEvent);
        goodUrl = EditProjectUI.url_ip + GetTable.GetGame("url_goods_category");
        productUrl = EditProjectUI.url_ip + GetTable.GetGame("url_goods_product");

        typeObjDic = new Dictionary<GameObject, List<GameObject>>();
        contentDic = new Dictionary<string, List<GameObject>>();
        // While the panel is open the scene's update_viewport is turned off and the light camera
        // is given an empty viewport; Release turns update_viewport back on.
        GameObject.Find("Scene").GetComponent<update_viewport>().enabled = false;
        lightCamera.fc.GetComponent<Camera>().rect = new Rect(0, 0, 0, 0);

        // Both confirm buttons reload the current page, so card prices and purchase states reflect
        // the payment, and then hide the dialog by scaling it to zero.
        payconfirm.transform.Find("s/confirm1").GetComponent<Button>().onClick.AddListener(() => {
            StartCoroutine(SetGoodsCategory(CategoryId, mCurrentPage, false, true));
            payconfirm.transform.localScale = Vector3.zero;
        });

        payconfirm.transform.Find("s/confirm").GetComponent<Button>().onClick.AddListener(() => {
            StartCoroutine(SetGoodsCategory(CategoryId, mCurrentPage, false, true));
            payconfirm.transform.localScale = Vector3.zero;
        });
        StopIEnumeratorLoadAndUnZipMp3();
    }

    /// <summary>
    /// Subscribing here and not in Awake means page-turn events only arrive once SetStart has built
    /// the type buttons.
    /// </summary>
    void Start()
    {
        TurningEvent.PageTurnEvent += ThisPageTurnEvent;
        typeObjDic.Clear();
        SetStart();
    }
    /// <summary>
    /// Selecting the page already shown does nothing. Any other page is stored and loaded through
    /// SetCurrentPage with _isBo true, which cancels running loads first.
    /// </summary>
    private void ThisPageTurnEvent(int index)
    {
        if(index == mCurrentPage)
        {
            return;
        }
        Debug.Log("当前页码：\t\t" + index.ToString());
        mCurrentPage = index;
        SetCurrentPage(CategoryId, mCurrentPage, TotalPage, true);
    }
    void OnDestroy()
    {
        TurningEvent.PageTurnEvent -= ThisPageTurnEvent;
        DataBase.DataObjEvent -= new DataBase.DataEventHandler(ButtonEvent);
    }
    /// <summary>
    /// Called from Start and again on every Init, so each listener is removed before it is added to
    /// keep clicks from firing more than once. Type buttons are built only when the dictionary has
    /// entries.
    /// </summary>
    public void SetStart()
    {
        // Only the first call takes DataBase's dictionary; Init compares against it to see a new one.
        typeStrDic = typeStrDic ?? DataBase.Instance.typeStrDic;
        if (typeStrDic.Count > 0)
        {
            SetTypeButton();
        }
        typeStr = new List<string>();
        foreach (var item in DataBase.Instance.parentDict)
        {
            typeStr.Add(item.Key);
        }
        unfoldButton.onClick.RemoveAllListeners();
        unfoldButton.onClick.AddListener(() =>
        {
            // The first 10 subcategories are always visible; the button only toggles the rest, so
            // with 10 or fewer entries a click changes nothing.
            if (goList.Count > 10)
            {
                for (int i = 0; i < goList.Count; i++)
                {
                    // The icons are flipped only after the loop, so every iteration takes the same
                    // branch. A visible UnfoldImage means the list is collapsed and is about to
                    // expand.
                    if (unfoldButton.transform.Find("UnfoldImage").gameObject.activeSelf)
                    {
                        goList[i].SetActive(true);
                        typeBBackImage.rectTransform.anchoredPosition = new Vector2(0, -26.8f);
                        typeBBackImage.rectTransform.offsetMax = new Vector2(-48.3f, -26.8f);
                        // The background grows by one 22-unit row for every 10 subcategories. For
                        // example, 23 entries gives (23+9)/10 = 3 rows, which is 66 units.
                        typeBBackImage.rectTransform.sizeDelta = new Vector2(typeBBackImage.rectTransform.sizeDelta.x, 22f * ((_strList.Count + 9) / 10));
                    }
                    else if (unfoldButton.transform.Find("PackUPImage").gameObject.activeSelf)
                    {
                        // Collapsing keeps the first 10 buttons and shrinks the background back to
                        // a single row.
                        goList[i].SetActive(i < 10 ? true : false);
                        typeBBackImage.rectTransform.anchoredPosition = new Vector2(0, -26.8f);
                        typeBBackImage.rectTransform.offsetMax = new Vector2(-48.3f, -26.8f);
                        typeBBackImage.rectTransform.sizeDelta = new Vector2(typeBBackImage.rectTransform.sizeDelta.x, 22f);
                    }
                }
                // Swapping the two icons turns the single button into an expand/collapse toggle.
                unfoldButton.transform.Find("UnfoldImage").gameObject.SetActive(!unfoldButton.transform.Find("UnfoldImage").gameObject.activeSelf);
                unfoldButton.transform.Find("PackUPImage").gameObject.SetActive(!unfoldButton.transform.Find("PackUPImage").gameObject.activeSelf);
            }
        });

        effectObj1.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        // Each effect toggle picks the animation filter: -1 drops the field from the request,
        // while 0 and 1 are sent. Only the switch-on event reloads, so in a group the toggle being
        // switched off does not start a second request.
        effectObj1.GetComponent<Toggle>().onValueChanged.AddListener((var) =>
        {
            if (var)
            {
                animation = -1;
                isRefresh = false;
                StopAllCoroutines();
                StartCoroutine(SetGoodsCategory(CategoryId, mCurrentPage, true, false));
            }
        });
        effectObj2.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        effectObj2.GetComponent<Toggle>().onValueChanged.AddListener((var) =>
        {
            if (var)
            {
                animation = 0;
                isRefresh = false;
                StopAllCoroutines();
                StartCoroutine(SetGoodsCategory(CategoryId, mCurrentPage, true, false));
            }
        });
        effectObj3.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        effectObj3.GetComponent<Toggle>().onValueChanged.AddListener((var) =>
        {
            if (var)
            {
                animation = 1;
                isRefresh = false;
                StopAllCoroutines();
                StartCoroutine(SetGoodsCategory(CategoryId, mCurrentPage, true, false));
            }
        });
    }
    /// <summary>
    /// Scroll sensitivity is applied every frame. A VIP expiry of 0 skips the check; otherwise,
    /// once the current tick count passes it, VIP is cleared and the page reloads so prices render
    /// without VIP terms.
    /// </summary>
    void Update()
    {
        StartScript.SetScrollSensitivity(scroll);
        if (LoginAccountUI.IsVIP && LoginAccountUI.mVipOverTime != 0)
        {
            if(DateTime.Now.Ticks > LoginAccountUI.mVipOverTime)
            {
                LoginAccountUI.IsVIP = false;
                StartCoroutine(SetGoodsCategory(CategoryId, mCurrentPage, false, true));
            }
        }
    }
    /// <summary>
    /// The panel is hidden by scaling it to zero rather than deactivating it, so the GameObject
    /// stays active, its coroutines keep running, and Init can show it again.
    /// </summary>
    public void Release()
    {
        vecPosition = couGridObj.GetComponent<RectTransform>().anchoredPosition;
        GameObject.Find("Scene").GetComponent<update_viewport>().enabled = true;
        parentGO.transform.localScale = Vector3.zero;
    }
    /// <summary>
    /// SetStart runs first to reattach listeners. An inactive panel stays scaled to zero. An active
    /// one rebuilds its type buttons if DataBase now holds a different dictionary, reapplies the
    /// background height for the current unfold state, and restores scale, position and rotation.
    /// </summary>
    public void Init()
    {
        SetStart();
        GameObject.Find("Scene").GetComponent<update_viewport>().enabled = false;
        lightCamera.fc.GetComponent<Camera>().rect = new Rect(0, 0, 0, 0);
        if (!parentGO.activeSelf)
        {
            parentGO.transform.localScale = Vector3.zero;
        }
        else
        {
            // This is a reference comparison, so a dictionary that DataBase refilled in place does
            // not trigger a rebuild.
            if (typeStrDic != DataBase.Instance.typeStrDic)
            {
                typeStrDic = DataBase.Instance.typeStrDic;
                if (typeStrDic.Count > 0)
                {
                    // The old top-level buttons, their subcategory lists and both pools are
                    // destroyed before SetTypeButton recreates everything from the new dictionary.
                    foreach (var kvp in typeObjDic)
                    {
                        // A category never opened holds no subcategory list yet.
                        foreach (var item in kvp.Value ?? new List<GameObject>())
                        {
                            Destroy(item);
                        }
                        Destroy(kvp.Key);
                    }
                    typeObjDic.Clear();

                    foreach (var item in gameObjList)
                    {
                        Destroy(item);
                    }
                    gameObjList.Clear();

                    foreach (var item in tagObjList)
                    {
                        Destroy(item);
                    }
                    tagObjList.Clear();
                    SetTypeButton();
                }
            }
            // The background height follows the icon state: collapsed (UnfoldImage visible) keeps
            // one row, and expanded uses one row per 10 entries of _strList.
            if (unfoldButton.transform.Find("UnfoldImage").gameObject.activeSelf)
            {
                typeBBackImage.rectTransform.anchoredPosition = new Vector2(0, -26.8f);
                typeBBackImage.rectTransform.offsetMax = new Vector2(-48.3f, -26.8f);
                typeBBackImage.rectTransform.sizeDelta = new Vector2(typeBBackImage.rectTransform.sizeDelta.x, 22f);
            }
            else if (unfoldButton.transform.Find("PackUPImage").gameObject.activeSelf)
            {
                typeBBackImage.rectTransform.anchoredPosition = new Vector2(0, -26.8f);
                typeBBackImage.rectTransform.offsetMax = new Vector2(-48.3f, -26.8f);
                typeBBackImage.rectTransform.sizeDelta = new Vector2(typeBBackImage.rectTransform.sizeDelta.x, 22f * ((_strList.Count + 9) / 10));
            }
            parentGO.transform.localScale = Vector3.one;
            couGridObj.GetComponent<RectTransform>().anchoredPosition = vecPosition;
            couGridObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }
    public void SetContent()
    {
        parentGO.SetActive(true);
    }
    /// <summary>
    /// Adds a top-level button for each type name not yet present, then creates pools large enough
    /// for any type. For example, types with 4 and 12 subcategories, whose largest tag list holds
    /// 6, give 12 subcategory buttons and 6 tag objects. Finally the first new type is opened.
    /// </summary>
    public void SetTypeButton()
    {

        int typeACount = 0;
        int typeBCount = 0;
        bool isBo = false;
        // If typeStrDic is empty, this stays null, and the typeStrDic lookup by its name at the
        // end fails.
        GameObject firstTypeAObject = null;

        foreach (var kvp in typeStrDic)
        {
            isBo = false;
            foreach (var kvp2 in typeObjDic)
            {
                if (kvp2.Key.name == kvp.Key)
                {
                    isBo = true;
                    return;
                }
            }
            if (!isBo)
            {
                // The template is looked up again on each pass and cloned; the clone keeps its
                // name and text from the dictionary key.
                typeAParentObj = parentGO.transform.Find("Mask/Grid/TypeContentGrid/TypeAGrid/TypeAButton").gameObject;
                GameObject go = Instantiate(typeAParentObj);
                go.name = kvp.Key;
                go.transform.Find("Text").GetComponent<Text>().text = kvp.Key;
                go.SetActive(true);
                go.transform.SetParent(typeAGrid.transform);
                go.transform.localScale = Vector3.one;
                // The click looks up the list by the button's name at click time, so it reads
                // whatever typeStrDic holds then rather than the list present at creation.
                go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    StartCoroutine(SetTypeButtonIE(go, typeStrDic[go.name]));
                }
                );
                // The button created while typeObjDic is still empty is the first one of a fresh
                // build; it is the type opened at the end.
                if (typeObjDic.Count == 0)
                {
                    firstTypeAObject = go;
                }
                // The pool sizes are running maxima: typeACount is the largest subcategory count,
                // and typeBCount is the largest LableList count over all subcategories.
                typeACount = typeACount > kvp.Value.Count ? typeACount : kvp.Value.Count;
               
                foreach (var item in kvp.Value)
                {
                    typeBCount = typeBCount  >  item.LableList.Count ? typeBCount :item.LableList.Count  ;
                }
                
				// The subcategory list starts as null and is filled in by SetTypeButtonIE when the
				// type is first opened.
				typeObjDic.Add(go, null);
            }
        }
        for (int i = 0; i < typeACount; i++)
        {
            GameObject typeBObj = Instantiate(typeBParentObj);
            typeBObj.transform.SetParent(typeBGrid.transform);
            // The ButtonValue on the Text child carries the subcategory data that SetTypeButtonIE
            // writes, and is given the third breadcrumb object.
            typeBObj.transform.Find("Text").gameObject.AddComponent<ButtonValue>().Location3Obj = location3Obj;
            typeBObj.transform.localScale = Vector3.one;
            typeBObj.SetActive(false);
            gameObjList.Add(typeBObj);
        }
        
        for(int i = 0; i < typeBCount; i++)
        {
            GameObject tagObj = Instantiate(tagBParentObj);
            tagObj.transform.SetParent(tagBGrid.transform);
            tagObj.transform.localScale = Vector3.one;
            tagObj.SetActive(false);
            tagObjList.Add(tagObj);
        }
        
        StartCoroutine(SetTypeButtonIE(firstTypeAObject, typeStrDic[firstTypeAObject.name]));
	
    } 


    /// <summary>
    /// Marks go as the selected type by disabling its Button and re-enabling the others, hides the
    /// whole pool, and then fills one pool entry per subcategory, one per frame. Entries beyond the
    /// 10th start hidden. It relies on strList.Count not exceeding gameObjList.Count, which
    /// SetTypeButton's sizing provides for the dictionary it was built from.
    /// </summary>
    private IEnumerator SetTypeButtonIE(GameObject go, List<DataBase.LableContent> strList)
    {
        // This is shared with the unfold listener and Init, which size the background from its
        // Count.
        _strList = strList;
        location2Obj.transform.Find("Text").GetComponent<Text>().text = go.name;
        // The breadcrumb's minimum size is scaled from the text's preferred size so the layout
        // fits the new type name.
        location2Obj.GetComponent<LayoutElement>().minWidth = location2Obj.transform.Find("Text").GetComponent<Text>().preferredWidth * 0.23f;
        location2Obj.GetComponent<LayoutElement>().minHeight = location2Obj.transform.Find("Text").GetComponent<Text>().preferredHeight * 0.23f;
        foreach (var item in typeObjDic)
        {
            item.Key.GetComponent<Button>().enabled = true;
        }
        
        go.GetComponent<Button>().enabled = false;
        typeBBackImage.gameObject.SetActive(false);
        unfoldButton.gameObject.SetActive(false);
        foreach (var item in gameObjList)
        {
            item.SetActive(false);
            item.transform.Find("Text").GetComponent<Button>().interactable = true;
        }

        // The background is reset to one collapsed row and the icons to the collapsed state before
        // the new list is shown.
        typeBBackImage.rectTransform.anchoredPosition = new Vector2(0, -26.8f);
        typeBBackImage.rectTransform.offsetMax = new Vector2(-48.3f, -26.8f);
        typeBBackImage.rectTransform.sizeDelta = new Vector2(typeBBackImage.rectTransform.sizeDelta.x, 22);
        unfoldButton.transform.Find("UnfoldImage").gameObject.SetActive(true);
        unfoldButton.transform.Find("PackUPImage").gameObject.SetActive(false);

        // A fresh list is used, so the list stored in typeObjDic for a previously opened type is
        // left intact.
        goList = new List<GameObject>();

        for (int i = 0; i < strList.Count; i++)
        {
            // The background and unfold button only reappear when the type has at least one
            // subcategory.
            typeBBackImage.gameObject.SetActive(true);
            unfoldButton.gameObject.SetActive(true);
            gameObjList[i].name = strList[i].CategoryName;
            gameObjList[i].transform.Find("Text").GetComponent<Text>().text = strList[i].CategoryName;
            StartScript.TextSize(gameObjList[i].transform.Find("Text").GetComponent<Text>(), 197f);
            gameObjList[i].transform.Find("Text").GetComponent<ButtonValue>().Value = strList[i].CategoryName;
            gameObjList[i].transform.Find("Text").GetComponent<ButtonValue>().CategoryId = strList[i].CategoryId;
            // Every button of this type receives the same goList reference, which keeps filling as
            // the loop continues.
            gameObjList[i].transform.Find("Text").GetComponent<ButtonValue>().ContainerList = goList;
            gameObjList[i].transform.Find("Text").GetComponent<ButtonValue>().LabelObjList = tagObjList;
            gameObjList[i].transform.Find("Text").GetComponent<ButtonValue>().LabelStrList = strList[i].LableList;

            gameObjList[i].SetActive(i < 10 ? true : false);

            goList.Add(gameObjList[i]);
            yield return null;
        }
        
		// With no subcategories, goList[0] throws; the catch then hides every product card and the
		// third breadcrumb instead of loading goods.
		try 
		{
            location3Obj.SetActive(true);
            goList[0].transform.Find("Text").GetComponent<Button>().interactable = false;
            // GetGoodsCategory stops all coroutines on this component, this one included, so the
            // typeObjDic assignment below must run before the next yield.
            GetGoodsCategory(strList[0].CategoryId);
        }
		catch 
		{
		    foreach(var gaObj in goodsObjList)
            {
                gaObj.SetActive(false);           
            }
            location3Obj.SetActive(false);
		}
       

        typeObjDic[go] = goList;
        yield return null;
    }

    /// <summary>
    /// Handler for DataBase.DataObjEvent, subscribed in Awake; it only records the name it
    /// receives.
    /// </summary>
    public void ButtonEvent(string _name)
    {
        buttonName = _name;
    }
	
    /// <summary>
    /// Clearing isRefresh makes the coming page-1 load skip SetCurrentPage. The effect toggles are
    /// read to set the animation filter; if none is on, the previous filter value is kept. Setting
    /// CategoryId may rebuild the pager before page 1 is requested.
    /// </summary>
    public void GetGoodsCategory(string _categoryId)
    {
        isRefresh = false;
        StopAllCoroutines();
        CategoryId = _categoryId;
        if (effectObj1.GetComponent<Toggle>().isOn)
        {
            animation = -1;
        }
        else if (effectObj2.GetComponent<Toggle>().isOn)
        {
            animation = 0;
        }
        else if (effectObj3.GetComponent<Toggle>().isOn)
        {
            animation = 1;
        }
        StartCoroutine(SetGoodsCategory(_categoryId, 1, false, true));
    }

    /// <summary>
    /// 写入商品类
    /// </summary>
    /// <param name="_categoryId">类型ID</param>
    /// <param name="currentPage">当前页码</param>
    /// <returns></returns>
    IEnumerator SetGoodsCategory(string _categoryId, int currentPage, bool isBo, bool istotal)
    {
        // Marks the request as running and hides every card before anything is fetched, so cards
        // from the previous page never show beside new ones.
        if (requestState == 1)
        {
            yield return null;
        }
        Debug.Log("写入商品类\tSetGoodsCategory");
        requestState = 1;
        foreach (var go in goodsObjList)
        {
            go.SetActive(false);
        }
        WWWForm wwwform = new WWWForm();
        // An empty category id is simply left out of the form, as is an animation filter of -1.
        if (!string.IsNullOrEmpty(_categoryId))
        {
            wwwform.AddField("categoryId", _categoryId);
        }
        if (animation != -1)
        {
            wwwform.AddField("animation", animation);
        }
        // The type field is "1" when EditProjectUI.is_mr is set and "2" otherwise.
        wwwform.AddField("type", EditProjectUI.is_mr ? "1" : "2");
		wwwform.AddField("currentPage", currentPage);
        wwwform.AddField("userId", LoginAccountUI.GetRealUserId());
        // The page size comes from the game table and is parsed with int.Parse, which throws if
        // that entry is not a number.
        wwwform.AddField("showCount", int.Parse(GetTable.GetGame("showCount")));// 每页显示数量

        WWW www = new WWW(goodUrl + DataBase.Instance.token, wwwform);
        yield return www;
        if (www.error == null)
        {
            Debug.Log(www.text);
            // The response passes through StartScript.SetSortJson before parsing, and the
            // reordered text is kept in strInit.
            strInit = StartScript.SetSortJson(www.text);
            JsonData dataJson = JsonMapper.ToObject(strInit);
            JsonData dataJD = dataJson["data"];
            JsonData pageJD = dataJson["page"];

            // The pool only grows, toward the server's showCount. With 8 cards and showCount 12, 4
            // clones of the template are added, each with a DownLoad component; a smaller
            // showCount adds none.
            if (goodsObjList.Count != int.Parse(pageJD["showCount"].ToString()))
            {
                for (int i = goodsObjList.Count; i < int.Parse(pageJD["showCount"].ToString()); i++)
                {
                    GameObject goObj = Instantiate(contentParentObj);
                    goObj.transform.SetParent(contentGrid.transform);
                    goObj.transform.localScale = Vector3.one;
                    goObj.AddComponent<DownLoad>();
                    goObj.SetActive(false);
                    goodsObjList.Add(goObj);
                }
                
            }

            // The TotalPage setter rebuilds or resets the pager. On the first page-1 load after a
            // reset only isRefresh is set; later loads reach SetCurrentPage with _isBo false,
            // which starts no request.
            TotalPage = int.Parse(pageJD["totalPage"].ToString());
            if (currentPage == 1 && !isRefresh)
            {
                isRefresh = true;
            }
            else if(int.Parse(pageJD["totalPage"].ToString()) != 0)
            {
                SetCurrentPage(_categoryId, currentPage, int.Parse(pageJD["totalPage"].ToString()), false);
            }

            // Every card that will receive data is cleared first: its icon, name and audio preview
            // are reset and stopped, and the card is shown, so stale content never appears while
            // details load.
            if (dataJD.Count > 0)
            {
                videoObj = null;
                for (int i = 0; i < dataJD.Count; i++)
                {
                    goodsObjList[i].transform.Find("Button").GetComponent<Image>().sprite = null;
                    goodsObjList[i].transform.Find("Image/NameText").GetComponent<Text>().text = string.Empty;
                    
                    goodsObjList[i].transform.Find("AuditionButton/Media").GetComponent<RenderHeads.Media.AVProVideo.MediaPlayer>().Stop();
                    goodsObjList[i].transform.Find("AuditionButton/Media").gameObject.SetActive(false);
                    goodsObjList[i].transform.Find("AuditionButton").GetComponent<Button>().interactable = true;

                    goodsObjList[i].SetActive(true);
                }
                // Each SetImageWWW is awaited in turn, so cards fill in order and requestState
                // stays 1 until the last one finishes.
                for (int i = 0; i < dataJD.Count; i++)
                {
                    yield return StartCoroutine(SetImageWWW(
                        dataJD[i]["image"].ToString(),
                        i,
                        dataJD[i]["productName"].ToString(),
                        dataJD[i]["productId"].ToString(),
                        _categoryId,
                        dataJD[i]["state"].ToString()
                        ));
                }
            }
        }
        else
        {
            Debug.Log(www.error);

        }
        requestState = -1;
    }

    /// <summary>
    /// 设置当前页码
    /// </summary>
    /// <param name="_categoryId"></param>
    /// <param name="_currentPage"></param>
    /// <param name="_maxCurrentPage"></param>
    /// <param name="_isBo"></param>
    public void SetCurrentPage(string _categoryId, int _currentPage, int _maxCurrentPage, bool _isBo)
    {
        if (_currentPage == 0)
        {
            return;
        }

        if (_isBo)
        {
            StopAllCoroutines();
            StartCoroutine(SetGoodsCategory(_categoryId, _currentPage, true, false));
        }
    }

    /// <summary>
    /// Checks whether a product is already on disk by looking under EditProjectUI.btn_path in a
    /// folder chosen by enumType, for either a folder named after fileName without ".zip" or a file
    /// with ".zip" swapped for a media extension. For example, "a.zip" with enumType 3 checks
    /// Texture/a, Texture/a.png and Texture/a.jpg. An unknown enumType counts as not downloaded.
    /// </summary>
    public void GetEstimateDownLoad(GameObject _obj, JsonData dataJD)
    {
        bool isBo = false;
        if (dataJD["enumType"].ToString() == "1")
        {

            // For enumType 1 the folder depends on animation: "0" uses Model and "1" uses ABModel;
            // any other value counts as not downloaded.
            if (dataJD["animation"].ToString() == "0" && Directory.Exists(EditProjectUI.btn_path + "Model/" + dataJD["fileName"].ToString().Replace(".zip", string.Empty)))
            {
                isBo = true;
            }
            else if (dataJD["animation"].ToString() == "1" && Directory.Exists(EditProjectUI.btn_path + "ABModel/" + dataJD["fileName"].ToString().Replace(".zip", string.Empty)))
            {
                isBo = true;
            }
        }
        else if (dataJD["enumType"].ToString() == "2")
        {

            if (Directory.Exists(EditProjectUI.btn_path + "Particle/" + dataJD["fileName"].ToString().Replace(".zip", string.Empty)))
            {
                isBo = true;
            }
        }
        else if (dataJD["enumType"].ToString() == "3")
        {
            if (Directory.Exists(EditProjectUI.btn_path + "Texture/" + dataJD["fileName"].ToString().Replace(".zip", string.Empty)))
            {
                isBo = true;
            }
            else if (File.Exists(EditProjectUI.btn_path + "Texture/" + dataJD["fileName"].ToString().Replace(".zip", ".png")))
            {
                isBo = true;
            }
            else if (File.Exists(EditProjectUI.btn_path + "Texture/" + dataJD["fileName"].ToString().Replace(".zip", ".jpg")))
            {
                isBo = true;
            }
        }
        else if (dataJD["enumType"].ToString() == "4")
        {
            if (Directory.Exists(EditProjectUI.btn_path + "Avi/" + dataJD["fileName"].ToString().Replace(".zip", string.Empty)))
            {
                isBo = true;
            }
            else if (File.Exists(EditProjectUI.btn_path + "Avi/" + dataJD["fileName"].ToString().Replace(".zip", ".wma")))
            {
                isBo = true;
            }
            else if (File.Exists(EditProjectUI.btn_path + "Avi/" + dataJD["fileName"].ToString().Replace(".zip", ".mp4")))
            {
                isBo = true;
            }
            else if (File.Exists(EditProjectUI.btn_path + "Avi/" + dataJD["fileName"].ToString().Replace(".zip", ".avi")))
            {
                isBo = true;
            }
        }
        else if (dataJD["enumType"].ToString() == "5")
        {
            if (Directory.Exists(EditProjectUI.btn_path + "Source/" + dataJD["fileName"].ToString().Replace(".zip", string.Empty)))
            {
                isBo = true;
            }
            else if (File.Exists(EditProjectUI.btn_path + "Source/" + dataJD["fileName"].ToString().Replace(".zip", ".mp3")))
            {
                isBo = true;
            }
        }

        // A product already on disk shows the completed state with the download button hidden and
        // disabled; otherwise the button is offered and the progress slider stays hidden.
        if (isBo)
        {
            _obj.transform.Find("DownLoadButton").gameObject.SetActive(false);
            _obj.transform.Find("DownLoadButton").GetComponent<Button>().enabled = false;
            _obj.transform.Find("SliderBackImage").gameObject.SetActive(false);
            _obj.transform.Find("CompleteImage").gameObject.SetActive(true);
            _obj.transform.Find("CompleteImage/Text").GetComponent<Text>().text = "已下载";
        }
        else
        {
            _obj.transform.Find("DownLoadButton").gameObject.SetActive(true);
            _obj.transform.Find("DownLoadButton").GetComponent<Button>().enabled = true;
            _obj.transform.Find("SliderBackImage").gameObject.SetActive(false);
            _obj.transform.Find("CompleteImage").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取图片
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    IEnumerator SetImageWWW(
        string url,
        int sum,
        string productName,
        string productId,
        string categoryId,
        string status
    )
    {
        // Fills the card at index sum. Its media player is re-enabled and one frame passes before
        // any disk or network work begins.
        RenderHeads.Media.AVProVideo.MediaPlayer mediaPlayer = goodsObjList[sum].transform.Find("AuditionButton/Media").GetComponent<RenderHeads.Media.AVProVideo.MediaPlayer>();
        mediaPlayer.enabled = true;
        yield return null;
        // The Video folder under the application data path holds the icon cache used at the end of
        // this method.
        if (!Directory.Exists(Application.dataPath + "/Video"))
        {
            Directory.CreateDirectory(Application.dataPath + "/Video");
        }
        string imageName = url.Replace("http://", string.Empty).Replace("/", "_");

        // 获取数据
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("productId", productId);
        wwwform.AddField("userId", LoginAccountUI.userId);
        WWW www = new WWW(productUrl + DataBase.Instance.token, wwwform);
        yield return www;
        // On error a new copy of this coroutine is started and this one ends, so
        // SetGoodsCategory's wait returns while the retry fills the card on its own.
        if (www.error != null)
        {
            Debug.Log(www.error);
            StartCoroutine(SetImageWWW(url, sum, productName, productId, categoryId, status));
            yield return null;
        }
        else if (www.error == null)
        {
            strInit = www.text;
           
            JsonData jdJson = JsonMapper.ToObject(strInit);
            JsonData dataJD = jdJson["data"];
            goodsObjList[sum].GetComponent<DownLoad>().model_path = dataJD["uriPath"].ToString();
            goodsObjList[sum].GetComponent<DownLoad>().ch_name = dataJD["productName"].ToString();
            goodsObjList[sum].GetComponent<DownLoad>().productId = dataJD["productId"].ToString();
            goodsObjList[sum].GetComponent<DownLoad>().price = dataJD["price"].ToString();
            goodsObjList[sum].GetComponent<DownLoad>().priceType = dataJD["priceType"].ToString();
            goodsObjList[sum].GetComponent<DownLoad>().state = dataJD["state"].ToString();

            // A null rebateActivity or a null flag counts as no discount; a flag counts as on when
            // it parses to a number above 0.
            var rebateData = dataJD["rebateActivity"];
            var sData1 = rebateData == null ? null : rebateData["isStart"];
            goodsObjList[sum].GetComponent<DownLoad>().isStart = sData1 == null ? false : int.Parse(sData1.ToString()) > 0;
            if (goodsObjList[sum].GetComponent<DownLoad>().isStart)
            {
                // The rebate values are later used as factors on the price, both on the card and
                // in the payment dialog.
                goodsObjList[sum].GetComponent<DownLoad>().rebate = double.Parse(rebateData["rebate"].ToString());
            }

            var sData2 = rebateData == null ? null : rebateData["isStartvip"];
            goodsObjList[sum].GetComponent<DownLoad>().isStartVip = sData2 == null ? false : int.Parse(sData2.ToString()) > 0;
            if(goodsObjList[sum].GetComponent<DownLoad>().isStartVip)
            {
                goodsObjList[sum].GetComponent<DownLoad>().rebateVip = double.Parse(rebateData["rebateVip"].ToString());
            }


            // Only products with a file name get download data and an on-disk check; the yield
            // then waits one frame.
            if (dataJD["fileName"] != null)
            {
                goodsObjList[sum].GetComponent<DownLoad>().file_name = dataJD["fileName"].ToString();

                goodsObjList[sum].GetComponent<DownLoad>().m_szProductId = productId;
                goodsObjList[sum].GetComponent<DownLoad>().m_szCategoryId = categoryId;

                GetEstimateDownLoad(goodsObjList[sum], dataJD);
                yield return 1;
            }

            // Products whose enumType contains "5" get an audio preview; all others have their
            // preview button hidden.
            if (dataJD["enumType"].ToString().Contains("5"))
            {
                string Mp3Path = Application.streamingAssetsPath + "/Audio/";
                if (!Directory.Exists(Mp3Path))
                {
                    Directory.CreateDirectory(Mp3Path);
                }
                string mRecod = Application.streamingAssetsPath + "/Audio/Recod.txt";
                if (File.Exists(mRecod))
                {
                    // The record of earlier audio downloads is reloaded from Recod.txt into
                    // mSoundEffect, replacing what is held in memory.
                    SerializeAndDeseialize.SerializationController.DeseializeSceneConfig<SoundEffect>(mRecod, ref mSoundEffect);
                }

                // An empty result means this URL has no local copy yet. It is then downloaded, but
                // only when a connection is available; otherwise the cached file is opened in the
                // card's player.
                string newUlr = mSoundEffect.IsExit(dataJD["uriPath"].ToString());
                if (string.IsNullOrEmpty(newUlr))
                {
                    if (InterNetNamespace.InterNet.CheckInterNet())
                    {
                        // The download starts after a 1 second wait and is tracked so
                        // StopIEnumeratorLoadAndUnZipMp3 can stop it.
                        IEnumerator IEumerator = LoadAndUnZipMp3(goodsObjList[sum], dataJD["uriPath"].ToString(), 1, mRecod, Mp3Path);
                        IEnumeratorLoadAndUnZipMp3.Add(IEumerator);
                        StartCoroutine(IEumerator);
                    }
                }
                else
                {
                    mediaPlayer.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.AbsolutePathOrURL, newUlr, false);
                    mediaPlayer.gameObject.SetActive(true);
                }

                // 试听 
                goodsObjList[sum].transform.Find("AuditionButton").gameObject.SetActive(true);
                goodsObjList[sum].transform.Find("AuditionButton").GetComponent<Button>().onClick.RemoveAllListeners();
                // Clicking stops every card's player and re-enables the others; if this player is
                // not playing, it is rewound, played and remembered in videoObj. The catch handles
                // a player without usable Control, such as one that was never given a file.
                goodsObjList[sum].transform.Find("AuditionButton").GetComponent<Button>().onClick.AddListener(() =>
                {
                    videoObj = null;
                    foreach (var go in goodsObjList)
                    {
                        if (go != goodsObjList[sum])
                        {
                            go.transform.Find("AuditionButton/Media").GetComponent<RenderHeads.Media.AVProVideo.MediaPlayer>().enabled = true;
                        }
                        go.transform.Find("AuditionButton/Media").GetComponent<RenderHeads.Media.AVProVideo.MediaPlayer>().Stop();
                    }
                    try
                    {
                        if (!mediaPlayer.Control.IsPlaying())
                        {
                            mediaPlayer.enabled = false;
                            mediaPlayer.Control.Rewind();
                            mediaPlayer.Play();
                            videoObj = goodsObjList[sum].transform.Find("AuditionButton/Media").gameObject;

                        }
                    }
                    catch
                    {
                        Debug.Log("没有MediaPlayer");
                    }
                });
            }
            else
            {
                goodsObjList[sum].transform.Find("AuditionButton").gameObject.SetActive(false);
            }

            // The label follows three cases. A priceType of "1", or "2" for a VIP user, shows 免费
            // with download mode 1. A status other than "0" shows 已购买 with mode 1. Anything else
            // shows the price with mode 2.
            if (goodsObjList[sum].GetComponent<DownLoad>().priceType == "1" || (goodsObjList[sum].GetComponent<DownLoad>().priceType == "2" && LoginAccountUI.IsVIP))
            {
                goodsObjList[sum].GetComponent<ProductControl>().SetInfoText("免费");
                goodsObjList[sum].GetComponent<ProductControl>().SetDownloadText(1);
            }
            else if (status != "0")
            {
                goodsObjList[sum].GetComponent<ProductControl>().SetInfoText("已购买");
                goodsObjList[sum].GetComponent<ProductControl>().SetDownloadText(1);
            }
            else
            {
                bool bRebate = false;
                double rebateValue = 1.0;
                // The price string must parse as a float. A VIP user uses the VIP discount and a
                // non-VIP user uses the normal one; for example, price 10 with an active rebate of
                // 0.8 calls SetDiscountInfo(true, 10, 0.8).
                float tmpValue = float.Parse(goodsObjList[sum].GetComponent<DownLoad>().price);
                if(LoginAccountUI.IsVIP && goodsObjList[sum].GetComponent<DownLoad>().isStartVip)
                {
                    bRebate = true;
                    rebateValue = goodsObjList[sum].GetComponent<DownLoad>().rebateVip;
                }
                else if( !LoginAccountUI.IsVIP && goodsObjList[sum].GetComponent<DownLoad>().isStart)
                {
                    bRebate = true;
                    rebateValue = goodsObjList[sum].GetComponent<DownLoad>().rebate;
                }

                if(!bRebate)
                {
                    // Without a discount, rebateValue is still 1.0, so the plain price is shown
                    // with two decimals, for example "9.5" becomes ￥9.50.
                    string tmpPrice = string.Format("￥{0:F2}", rebateValue * tmpValue);
                    goodsObjList[sum].GetComponent<ProductControl>().SetInfoText(tmpPrice);
                }
                else
                {
                    goodsObjList[sum].GetComponent<ProductControl>().SetDiscountInfo(bRebate, tmpValue, (float)rebateValue);
                }
                goodsObjList[sum].GetComponent<ProductControl>().SetDownloadText(2);

            }
            goodsObjList[sum].transform.Find("DownLoadButton").GetComponent<Button>().onClick.RemoveAllListeners();
            // The click repeats the label's three cases using the current VIP state. Free or
            // purchased products hide the button, show the progress slider and start
            // DownLoad.GetDownLoad with the captured enumType and animation; any other product
            // opens the payment dialog.
            goodsObjList[sum].transform.Find("DownLoadButton").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (goodsObjList[sum].GetComponent<DownLoad>().priceType == "1" || (goodsObjList[sum].GetComponent<DownLoad>().priceType == "2" && LoginAccountUI.IsVIP))
                {
                    goodsObjList[sum].transform.Find("DownLoadButton").gameObject.SetActive(false);
                    goodsObjList[sum].transform.Find("DownLoadButton").GetComponent<Button>().enabled = false;
                    goodsObjList[sum].transform.Find("CompleteImage").gameObject.SetActive(false);
                    goodsObjList[sum].transform.Find("SliderBackImage").gameObject.SetActive(true);

                    goodsObjList[sum].GetComponent<DownLoad>().GetDownLoad(
                        goodsObjList[sum].transform.Find("CompleteImage").gameObject,
                        goodsObjList[sum].transform.Find("SliderBackImage").gameObject,
                        goodsObjList[sum].transform.Find("DownLoadButton").gameObject,
                        dataJD["enumType"].ToString(),
                        dataJD["animation"].ToString()
                        );
                }
                else if (status != "0")
                {
                    goodsObjList[sum].transform.Find("DownLoadButton").gameObject.SetActive(false);
                    goodsObjList[sum].transform.Find("DownLoadButton").GetComponent<Button>().enabled = false;
                    goodsObjList[sum].transform.Find("CompleteImage").gameObject.SetActive(false);
                    goodsObjList[sum].transform.Find("SliderBackImage").gameObject.SetActive(true);

                    goodsObjList[sum].GetComponent<DownLoad>().GetDownLoad(
                        goodsObjList[sum].transform.Find("CompleteImage").gameObject,
                        goodsObjList[sum].transform.Find("SliderBackImage").gameObject,
                        goodsObjList[sum].transform.Find("DownLoadButton").gameObject,
                        dataJD["enumType"].ToString(),
                        dataJD["animation"].ToString()
                        );
                }
                else
                {
                    // The dialog object is created once, kept at zero scale and the origin, and
                    // made visible by playing its tween forward.
                    if (m_PayConfirmObj == null)
                    {
                        m_PayConfirmObj = AssetBundleManager.Instance.GetName("PayCOnfirmUI");
                        m_PayConfirmObj.transform.localScale = Vector3.zero;
                        m_PayConfirmObj.transform.localPosition = Vector3.zero;
                    }
                    PayConfirmUI confirmUI = m_PayConfirmObj.GetComponent<PayConfirmUI>();
                    string productID = goodsObjList[sum].GetComponent<DownLoad>().productId;
                    float price = float.Parse(goodsObjList[sum].GetComponent<DownLoad>().price);

                    // The discount factor is chosen exactly as for the card label, so the dialog
                    // receives 1.0 when no discount applies.
                    double tmpValue = 1.0;
                    if (LoginAccountUI.IsVIP == true && goodsObjList[sum].GetComponent<DownLoad>().isStartVip)
                    {
                        tmpValue = goodsObjList[sum].GetComponent<DownLoad>().rebateVip;
                    }
                    else if (!LoginAccountUI.IsVIP && goodsObjList[sum].GetComponent<DownLoad>().isStart)
                    {
                        tmpValue = goodsObjList[sum].GetComponent<DownLoad>().rebate;
                    }

                    confirmUI.SetBuyItemInfo(url, productID, productName, price, (float)tmpValue);

                    m_PayConfirmObj.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayForward();
                }
            });


            // 加载图标
            if (!File.Exists(Application.dataPath + "/Video/" + imageName))
            {
                WWW imageWWW = new WWW(url);
                yield return imageWWW;
                if (imageWWW.error != null)
                {
                    imageWWW = new WWW(url);
                    yield return imageWWW;
                }
                goodsObjList[sum].transform.Find("Image/NameText").GetComponent<Text>().text = productName;
                if (imageWWW.error == null)
                {
                    goodsObjList[sum].transform.Find("Button").GetComponent<Image>().sprite =
                        Sprite.Create(imageWWW.texture,
                        new Rect(0, 0, imageWWW.texture.width, imageWWW.texture.height),
                        Vector2.one);
                    File.WriteAllBytes(Application.dataPath + "/Video/" + imageName, imageWWW.bytes);
                }
            }
            else
            {
                WWW imageWWW = new WWW("file://" + Application.dataPath + "/Video/" + imageName);
                yield return imageWWW;
                if (imageWWW.error != null)
                {
                    imageWWW = new WWW(url);
                    yield return imageWWW;
                }
                if (imageWWW.error == null)
                {
                    goodsObjList[sum].transform.Find("Button").GetComponent<Image>().sprite =
                        Sprite.Create(imageWWW.texture,
                        new Rect(0, 0, imageWWW.texture.width, imageWWW.texture.height),
                        Vector2.one);
                }
                goodsObjList[sum].transform.Find("Image/NameText").GetComponent<Text>().text = productName;
            }
        }
    }

    /// <summary>
    /// In-memory record pairing downloaded audio URLs with local paths. It is reloaded from
    /// Recod.txt before each lookup and saved back after each new download.
    /// </summary>
    public SoundEffect mSoundEffect = new SoundEffect();
    /// <summary>
    /// Mp3下载
    /// </summary>
    /// <param name="go"></param>
    /// <param name="url"></param>
    /// <param name="time"></param>
    /// <param name="mRecod"></param>
    /// <param name="Mp3Path"></param>
    /// <returns></returns>
    IEnumerator LoadAndUnZipMp3(GameObject go, string url, float time, string mRecod, string Mp3Path)
    {
        yield return new WaitForSeconds(time);
        WWW www = new WWW(url);
        yield return www;
        if (go != null && www.error == null)
        {
            // The tick count gives each download its own zip and output name, so two previews
            // fetched close together do not overwrite each other.
            string mp3Name = DateTime.Now.Ticks.ToString();
            string pathName = Application.streamingAssetsPath + "/Audio/" + mp3Name + ".zip";
            File.WriteAllBytes(pathName, www.bytes);
            UnZipClass unzipclass = new UnZipClass();
            unzipclass.UnZipDirectory(pathName, Mp3Path, 3, mp3Name);
            RenderHeads.Media.AVProVideo.MediaPlayer mediaPlayer = go.transform.Find("AuditionButton/Media").GetComponent<RenderHeads.Media.AVProVideo.MediaPlayer>();
            mediaPlayer.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.AbsolutePathOrURL, Mp3Path + mp3Name, false);
            mediaPlayer.gameObject.SetActive(true);

            SoundEffectItem soundEffect = new SoundEffectItem();
            soundEffect.mUlr = url;
            soundEffect.mPath = Mp3Path + mp3Name;
            mSoundEffect.SoundEffectList.Add(soundEffect);
            mSoundEffect.Switch();
            SerializeAndDeseialize.SerializationController.SerializeSceneConfig<SoundEffect>(mRecod, mSoundEffect);
        }
    }

    /// <summary>
    /// Coroutines are added in SetImageWWW and never removed, so the list keeps every audio
    /// download started by this instance.
    /// </summary>
    public List<IEnumerator> IEnumeratorLoadAndUnZipMp3 = new List<IEnumerator>();
    public void StopIEnumeratorLoadAndUnZipMp3()
    {
        foreach(var item in IEnumeratorLoadAndUnZipMp3)
        {
            StopCoroutine(item);
        }
    }
}
