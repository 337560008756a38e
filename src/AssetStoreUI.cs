/*
 * Runs a paged store of downloadable template packages. A fixed pool of fifteen item slots is
 * refilled from a server page request, and item icons are cached on disk. Each slot's download
 * button moves between the none, ziping and completed states. GetInitIE fetches a page, fills the
 * slots and relabels the page buttons through SetCurrentPage and SetPage. OnClickDownlond wires a
 * slot to start GetDownlond, which writes the package, its icon and the current account into a
 * folder under StreamingAssets and then shows a completion dialog. While one slot is downloading,
 * GetZiping disables the idle slots, and confirming the dialog opens the downloaded folder through
 * EditProjectUI.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Events;
using CommonMethod;
using Right;
using Global;
using Global_Right;
using SerializeAndDeseialize;

public class AssetStoreUI : MonoBehaviour
{
    private GameObject parentGO;
    public static AssetStoreUI Instance;
    /// <summary>
    /// Template slot that Start clones fifteen times; the template itself is never put in
    /// assetStorePrefabObjDic, and GetDownlond hides it once a download finishes.
    /// </summary>
    private GameObject assetStorePrefabObj;          //资源商店中Button
    /// <summary>
    /// Rebuilt from the dictionary keys on every page load, so JSON item i is drawn into list slot
    /// i.
    /// </summary>
    public List<GameObject> assetStorePrefabObjList; //当前页资源商店中Button
    private GameObject addressObj;
    private GameObject addressPrefabObj;             //地址栏预制
    private GameObject pageButtonObj;                //PageButton预制
    private GameObject pageGrid;
    /// <summary>
    /// Page the user last asked for; GetInitIE passes it to SetPage even when the request fails,
    /// whereas currentPage only changes when a response arrives.
    /// </summary>
    public int tempPage = 1;
    /// <summary>
    /// Page-number buttons, filled from outside this class; their Text child holds the page each
    /// one loads, so relabelling a button changes where it leads.
    /// </summary>
    public List<GameObject> totalPageObjList = new List<GameObject>();
    private Text totalPageText;                                        //总页面text
    private GameObject loginTween;
    private GameObject downloadProgressImage;                               //下载进度条
    private GameObject downloadCompleteImage;                               //下载完成
    private Image addressImage_Scrollbar;
    private Button pageUpButton;
    private Button pageDownButton;
    private Button goButton;
    private Button downloadProgressChangeSmall_CloseButton;                        //地址栏进度条缩小关闭按钮
    private Button DownLoadProgressChangeBig_OpenButton;                           //地址栏进度条放大打开按钮
    public Button downloadProgress_SizeButton, downloadProgress_CloseButton;       //下载进度条缩小关闭按钮
    public Button downloadComplete_CloseButton, downloadComplete_ConfirmButton;    //下载完成按钮
    private InputField addressUI_GotoInputField;
    public Toggle downloadComplete_IfToggle;
    public Scrollbar downloadComplete_Scrollbar;
    /// <summary>
    /// Download state of each cloned slot, keyed by the slot root (the parent of its
    /// DownlondButton); GetZiping and DownLoadProcessCloseButton scan it to find the slot that is
    /// downloading.
    /// </summary>
    private Dictionary<GameObject, DownlondType> assetStorePrefabObjDic;
    /// <summary>
    /// URL to the slot button that started its download; because slots are reused across pages, a
    /// page load uses it to show that a slot on the new page is mid-download.
    /// </summary>
    private Dictionary<string, GameObject> downTypeDic;
    /// <summary>
    /// Slot button to the URL it shows on the current page; cleared and refilled on each page load
    /// so a finished download can check that its button still shows the same item.
    /// </summary>
    private Dictionary<GameObject, string> _downTypeDic;
    private int totalPage;
    private int currentPage;
    private string token;
    private string downLoadName;
    private enum DownlondType
    {
        none,
        ziping,
        completed
    }
    /// <summary>
    /// Bundles the arguments for GetDownlond, because StartCoroutine by name takes only one value;
    /// bytes holds the item's icon, which is saved next to the package.
    /// </summary>
    private struct stTemplateDownloadInfo
    {
        public string url;
        public string name;

        public byte[] bytes;
    }

    private void Awake()
    {
        // Every lookup below runs by hierarchy path, so renaming or moving any of these children
        // makes Find return null and the later GetComponent calls fail.
        parentGO = gameObject;
        downTypeDic = new Dictionary<string, GameObject>();
        _downTypeDic = new Dictionary<GameObject, string>();
        assetStorePrefabObj = parentGO.transform.Find("Scroll View/Viewport/Content/Button").gameObject;
        addressObj = parentGO.transform.Find("AddressUI/AddressImage").gameObject;
        addressPrefabObj = parentGO.transform.Find("AddressUI/AddressImage/prefabObj").gameObject;
        pageButtonObj = parentGO.transform.Find("AddressUI/PageGrid/Grid/PageButtonObj").gameObject;
        pageGrid = parentGO.transform.Find("AddressUI/PageGrid/Grid").gameObject;
        totalPageText = parentGO.transform.Find("AddressUI/PageGrid/Text").GetComponent<Text>();
        pageUpButton = parentGO.transform.Find("AddressUI/PageGrid/PageUpButton").GetComponent<Button>();
        pageDownButton = parentGO.transform.Find("AddressUI/PageGrid/PageDownButton").GetComponent<Button>();
        goButton = parentGO.transform.Find("AddressUI/PageGrid/GoToInputField/GoButton").GetComponent<Button>();
        addressImage_Scrollbar = parentGO.transform.Find("AddressUI/AddressImage/prefabObj/Image").GetComponent<Image>();
        addressUI_GotoInputField = parentGO.transform.Find("AddressUI/PageGrid/GoToInputField").GetComponent<InputField>();
        downloadProgressImage = parentGO.transform.Find("DownloadProgressImage").gameObject;
        downloadCompleteImage = parentGO.transform.Find("DownloadCompleteImage").gameObject;
        downloadProgress_SizeButton = parentGO.transform.Find("DownloadProgressImage/SizeButton").GetComponent<Button>();
        downloadProgress_CloseButton = parentGO.transform.Find("DownloadProgressImage/CloseButton").GetComponent<Button>();
        downloadComplete_Scrollbar = parentGO.transform.Find("DownloadProgressImage/Scrollbar").GetComponent<Scrollbar>();
        downloadComplete_ConfirmButton = parentGO.transform.Find("DownloadCompleteImage/ConfirmButton").GetComponent<Button>();
        downloadComplete_IfToggle = parentGO.transform.Find("DownloadCompleteImage/IfToggle").GetComponent<Toggle>();
        downloadComplete_CloseButton = parentGO.transform.Find("DownloadCompleteImage/CloseButton").GetComponent<Button>();
        loginTween = parentGO.transform.Find("LoginTween").gameObject;
        downloadProgressChangeSmall_CloseButton = addressPrefabObj.transform.Find("CloseButton").GetComponent<Button>();
        DownLoadProgressChangeBig_OpenButton = addressPrefabObj.transform.Find("OpenButton").GetComponent<Button>();
    }

    // Shown: opens on its first page.
    private void OnEnable()
    {
        // GetInitIE reads assetStorePrefabObjDic only after its token yield, and by then Start has
        // created it; the true flag rebuilds the page buttons from the total page count.
        StartCoroutine(GetInitIE(1, true));
    }

    private void Start()
    {
        assetStorePrefabObjDic = new Dictionary<GameObject, DownlondType>();
        assetStorePrefabObjList = new List<GameObject>();
        // Fifteen slots match the showCount of 15 sent with each page request, so one page never
        // needs more slots than exist.
        for (int i = 0; i < 15; i++)
        {
            GameObject _assetStorePrefabObj = Instantiate(assetStorePrefabObj);
            _assetStorePrefabObj.transform.SetParent(assetStorePrefabObj.transform.parent.transform);
            _assetStorePrefabObj.transform.localScale = Vector3.one;
            assetStorePrefabObjDic.Add(_assetStorePrefabObj, DownlondType.none);
        }
        #region 地址Button操作    
        // Shrinking from the address-bar entry cancels the download as well as hiding the entry.
        downloadProgressChangeSmall_CloseButton.onClick.AddListener(() =>
        {
            DownLoadProcessCloseButton();
            addressPrefabObj.SetActive(false);
        });
        downloadProgress_CloseButton.onClick.AddListener(() =>
        {
            DownLoadProcessCloseButton();
        });
        // Re-centres and scales the progress panel back to full size, undoing GetSize, and hides
        // the small address-bar entry.
        DownLoadProgressChangeBig_OpenButton.onClick.AddListener(() =>
        {
            downloadProgressImage.transform.localPosition = Vector3.zero;
            downloadProgressImage.transform.DOScale(new Vector3(1, 1, 1), 1);
            downloadProgressImage.GetComponent<DOTweenAnimation>().DOPlayForward();
            addressPrefabObj.SetActive(false);
        });
        downloadComplete_CloseButton.onClick.AddListener(() =>
        {

            // The toggle choice is stored as the text "true" or "false" under the key IfToggle,
            // the same as OnDownLoadConfirm.
            if (downloadComplete_IfToggle.isOn)
            {
                PlayerPrefsEncrypt.SetString("IfToggle", "true");
            }
            else if (!downloadComplete_IfToggle.isOn)
            {
                PlayerPrefsEncrypt.SetString("IfToggle", "false");
            }
            downloadCompleteImage.GetComponent<DOTweenAnimation>().DOPlayBackwards();
            downloadCompleteImage.transform.DOScale(new Vector3(0, 0, 0), 1);
            // Closing the dialog re-evaluates which idle slots may be clicked.
            GetZiping();
        });
        #endregion  
        pageUpButton.onClick.AddListener(() =>
        {
            // Bounded by currentPage and totalPage, so on the first or last page the matching
            // arrow does nothing.
            if (currentPage > 1)
            {
                tempPage = currentPage - 1;
                StartCoroutine(GetInitIE(currentPage - 1));
            }
        });
        pageDownButton.onClick.AddListener(() =>
        {
            if (currentPage < totalPage)
            {
                tempPage = currentPage + 1;
                StartCoroutine(GetInitIE(currentPage + 1));
            }
        });
        goButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            // TryParse leaves 0 for empty or non-numeric text, so that input falls through to page
            // 1; for example, "99" with totalPage 12 is clamped to 12, and "abc" loads page 1.
            int pageNumber = 0;
            int.TryParse(addressUI_GotoInputField.text, out pageNumber);
            if (pageNumber > 0 && pageNumber <= totalPage)
            {
                tempPage = pageNumber;
            }
            if (pageNumber > totalPage)
            {
                pageNumber = totalPage;
                tempPage = pageNumber;
            }
            if (pageNumber <= 0)
            {
                pageNumber = 1;
                tempPage = 1;
            }
            StartCoroutine(GetInitIE(pageNumber));
        });
        downloadProgress_SizeButton.onClick.AddListener(() =>
        {
            GetSize(downloadProgressImage.transform, addressPrefabObj.transform.position, true);
        });

    }
    private void Update()
    {
        // The complete dialog's scale tween ends at exactly one, and only at that point does the
        // progress panel get deactivated.
        if (downloadCompleteImage.transform.localScale == Vector3.one)
        {
            downloadProgressImage.SetActive(false);
        }
    }
    //下载进度条点击关闭
    private void DownLoadProcessCloseButton()
    {
        // Stopping by name only affects coroutines started by name, which is how OnClickDownlond
        // starts GetDownlond.
        StopCoroutine("GetDownlond");    //点击关闭按钮停止下载
        foreach (KeyValuePair<GameObject, DownlondType> kvp in assetStorePrefabObjDic) //获取正在下载的Button
        {
            if (kvp.Value == DownlondType.ziping)
            {
                GameObject but = kvp.Key.transform.Find("DownlondButton").gameObject;
                SetDownlondType(but, DownlondType.none);//将其改为未下载状态
                // The entry is removed while its dictionary is being enumerated, so the break
                // straight after it is needed to avoid resuming that enumeration.
                foreach (KeyValuePair<string, GameObject> ky in downTypeDic)//从字典中删除其Key，并防止某一个Value被另一个新的Value取代
                {
                    if (but == ky.Value)
                    {
                        downTypeDic.Remove(ky.Key);
                        break;
                    }
                }
                // Stops at the first downloading slot, since GetZiping keeps other slots from
                // starting a second download.
                break;
            }
        }
        // Runs after the reset above, so the slot just cancelled is re-enabled along with the
        // others.
        foreach (KeyValuePair<GameObject, DownlondType> kvp in assetStorePrefabObjDic)  //将所有未下载Button改为可用
        {
            if (kvp.Value == DownlondType.none)
            {
                kvp.Key.transform.Find("DownlondButton").GetComponent<Button>().interactable = true;
            }
        }
        downloadProgressImage.GetComponent<DOTweenAnimation>().DOPlayBackwards();
    }
    public void GetZiping()    //获取下载情况
    {
        // Any slot in the ziping state disables every idle slot; completed and downloading slots
        // keep the non-interactable state SetDownlondType gave them.
        bool isBoZip = false;
        foreach (KeyValuePair<GameObject, DownlondType> kvp in assetStorePrefabObjDic)
        {
            if (kvp.Value == DownlondType.ziping)  //如果其中一个Button为下载时，所有Button均不为未下载（为下载完成和下载中）
            {
                isBoZip = true;
                break;
            }
        }
        if (isBoZip)
        {
            foreach (KeyValuePair<GameObject, DownlondType> kvp in assetStorePrefabObjDic)
            {
                if (kvp.Value == DownlondType.none)
                {
                    kvp.Key.transform.Find("DownlondButton").GetComponent<Button>().interactable = false;
                }
            }
        }
        else if (!isBoZip)
        {
            foreach (KeyValuePair<GameObject, DownlondType> kvp in assetStorePrefabObjDic)
            {
                if (kvp.Value == DownlondType.none)
                {
                    kvp.Key.transform.Find("DownlondButton").GetComponent<Button>().interactable = true;
                }
            }
        }
    }
    public void SetPage(int value)   //设置当前页面的Button状态
    {
        for (int i = 0; i < totalPageObjList.Count; i++)
        {
            // Matches by label text rather than list index, because SetCurrentPage relabels the
            // buttons as the window of pages moves.
            if (totalPageObjList[i].transform.Find("Text").GetComponent<Text>().text == value.ToString())
            {
                totalPageObjList[i].GetComponent<Button>().interactable = false;
            }
            else
            {
                totalPageObjList[i].GetComponent<Button>().interactable = true;
            }
        }
    }
    /// <summary>
    /// Fetches one page of items, hides every slot, then shows one slot per item and restores its
    /// icon, name, links and download state before updating the page controls.
    /// </summary>
    public IEnumerator GetInitIE(int value, bool _isBo = false)    //isBo仅当每次下载资源商店时为ture
    {
        // Icons are cached in this folder under the data path, keyed by a name derived from the
        // image URL.
        if (!Directory.Exists(Application.dataPath + "/Video"))    //获取资源商店商品图片本地保存文件夹，如果没有就创建
        {
            Directory.CreateDirectory(Application.dataPath + "/Video");
        }

        // The token is assigned and then yielded as a plain object, which suspends the coroutine
        // for one frame before the request is built.
        yield return token = Token.Instance.GetToken();   //获取token

        WWWForm _form = new WWWForm();
        _form.AddField("showCount", 15);
        _form.AddField("currentPage", value);
        // The category sent depends on EditProjectUI.is_mr.
        _form.AddField("categoryId", EditProjectUI.is_mr ? "1001" : "1002");
        Debug.Log(GetTable.GetGame("url_root") + GetTable.GetGame("url_goods_sample") + token);
        WWW _www = new WWW(GetTable.GetGame("url_root") + GetTable.GetGame("url_goods_sample") + token, _form);
        yield return _www;

        // Slots are hidden before the error check, so a failed request leaves the grid empty.
        foreach (KeyValuePair<GameObject, DownlondType> kvp in assetStorePrefabObjDic)
        {
            kvp.Key.SetActive(false);
        }

        if (string.IsNullOrEmpty(_www.error))
        {
            JsonData jsons = JsonMapper.ToObject(_www.text);
            Debug.Log(_www.text);
            Debug.Log("\t\t\t\t\txxx" + jsons["page"]["currentPage"].ToString());

            if (_isBo)
            {
                foreach (GameObject go in totalPageObjList)
                {
                    go.SetActive(false);
                }
                totalPage = int.Parse(jsons["page"]["totalPage"].ToString());
                // Labels at most six buttons from 1; for example, totalPage 3 shows buttons 1 to
                // 3, and totalPage 10 shows buttons 1 to 6 plus the step below.
                for (int i = 0; i < (int.Parse(jsons["page"]["totalPage"].ToString()) >= 6 ? 6 : int.Parse(jsons["page"]["totalPage"].ToString())); i++)
                {
                    totalPageObjList[i].transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
                    totalPageObjList[i].SetActive(true);
                }
                // With more than six pages, the last button in the list is relabelled with the
                // total, for example 10, and the trailing "Text" marker is placed just before it.
                if (int.Parse(jsons["page"]["totalPage"].ToString()) > 6)
                {
                    pageGrid.transform.Find("Text").gameObject.SetActive(true);
                    pageGrid.transform.Find("Text").SetSiblingIndex(pageGrid.transform.childCount - 2);//设置Hierarchy顺序

                    totalPageObjList[totalPageObjList.Count - 1].transform.Find("Text").GetComponent<Text>().text = jsons["page"]["totalPage"].ToString();
                    totalPageObjList[totalPageObjList.Count - 1].SetActive(true);
                }
                // Click handlers read each button's label when clicked, so they survive the
                // relabelling done by SetCurrentPage.
                OnClickTotalPageObj();              //删除原来的点击事件，并重新设置点击事件
                totalPageObjList[0].GetComponent<Button>().interactable = false;     //生成第一页时改变Button颜色示意
                totalPageText.text = "共" + totalPage + "页";

            }
            else
            {
                // Without the rebuild flag, the buttons keep their labels and only the one showing
                // the requested page is disabled.
                foreach (GameObject go in totalPageObjList)
                {
                    if (go.transform.Find("Text").GetComponent<Text>().text == value.ToString())
                    {
                        go.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        go.GetComponent<Button>().interactable = true;
                    }
                }
            }

            assetStorePrefabObjList = new List<GameObject>(assetStorePrefabObjDic.Keys);
            // Assumes the response holds at most fifteen items, one per cloned slot.
            for (int i = 0; i < jsons["data"].Count; i++)
            {
                assetStorePrefabObjList[i].SetActive(true);
            }

            loginTween.SetActive(true);//默认动画
            _downTypeDic.Clear();

            for (int i = 0; i < jsons["data"].Count; i++)    //生成商品
            {
                // Strips the configured sample image prefix and turns slashes into underscores,
                // giving a flat file name; for example, a remaining path "a/b.png" becomes
                // "a_b.png".
                string imageName = jsons["data"][i]["image"].ToString().Replace(GetTable.GetGame("sampleimage"), string.Empty).Replace("/", "_").Replace("\\", "_");
                WWW _imageWWW;
                if (!File.Exists(Application.dataPath + "/Video/" + imageName))
                {
                    // On a cache miss the icon is downloaded and written to disk only if the
                    // request succeeded; a failed request leaves the slot with no texture.
                    _imageWWW = new WWW(jsons["data"][i]["image"].ToString());
                    yield return _imageWWW;

                    if (_imageWWW.error != null)
                    {
                        assetStorePrefabObjList[i].transform.Find("IconImage").GetComponent<RawImage>().texture = null;
                    }
                    if (_imageWWW.error == null)
                    {
                        assetStorePrefabObjList[i].transform.Find("IconImage").GetComponent<RawImage>().texture = _imageWWW.texture;
                        File.WriteAllBytes(Application.dataPath + "/Video/" + imageName, _imageWWW.bytes);
                    }

                }
                else
                {
                    // On a cache hit the saved file is read back through a file URL, so both
                    // branches leave the icon bytes in _imageWWW.
                    _imageWWW = new WWW("file://" + Application.dataPath + "/Video/" + imageName);
                    yield return _imageWWW;

                    if (_imageWWW.error != null)
                    {
                        assetStorePrefabObjList[i].transform.Find("IconImage").GetComponent<RawImage>().texture = null;
                    }
                    if (_imageWWW.error == null)
                    {
                        assetStorePrefabObjList[i].transform.Find("IconImage").GetComponent<RawImage>().texture = _imageWWW.texture;
                    }
                }
                currentPage = value;             //获得本页页码
                assetStorePrefabObjList[i].SetActive(true);
                assetStorePrefabObjList[i].transform.Find("NameText").GetComponent<Text>().text = jsons["data"][i]["sampleName"].ToString();
                string url = jsons["data"][i]["uriPath"].ToString();
                // When the item has no url field, a fixed fallback address is used for the details
                // button.
                string resultUrl = jsons["data"][i]["url"] != null ? jsons["data"][i]["url"].ToString() : "http://www.templatestore.example";
                string name = jsons["data"][i]["fileName"].ToString();
                // These icon bytes are kept so GetDownlond can save them as a .jpg beside the
                // package.
                byte[] _bytes = _imageWWW.bytes;          //获取图片字节流
                GameObject butObj = assetStorePrefabObjList[i].transform.Find("DownlondButton").gameObject;
                // The button-to-URL entry is overwritten on every page, because the same button
                // shows a different item on each page.
                if (!_downTypeDic.ContainsKey(butObj))
                {
                    _downTypeDic.Add(butObj, url);
                }
                else
                {
                    _downTypeDic[butObj] = url;
                }
                // A package counts as downloaded only when its folder and zip exist and its
                // Account file lists the logged-in user, so another user sees the item as not
                // downloaded.
                if (GetDownlondType(name))//以资源名称判断下载类型是否为已下载
                {
                    SetDownlondType(butObj, DownlondType.completed);
                }
                else if (downTypeDic.ContainsKey(url) && downTypeDic[url] == butObj)     //以路径url判断下载类型是否下载中
                {
                    SetDownlondType(butObj, DownlondType.ziping);
                }
                else
                {
                    SetDownlondType(butObj, DownlondType.none);                  //以上条件都不满足设置为none
                    // Only idle slots get a new download handler; completed and downloading slots
                    // keep whatever listener they had, but stay non-interactable.
                    OnClickDownlond(butObj, url, name, _bytes);
                }
                AddOpenWebEvent(butObj, resultUrl);                              //为官网Button设置点击事件
            }
            loginTween.SetActive(false);                                       //取消加载动画
            // Set again after the loop so that a page with no items still records its number.
            currentPage = value;
            // Always passes true, so SetCurrentPage uses its offset that puts the current page in
            // the second labelled slot.
            SetCurrentPage(value, totalPage, true);
            GetZiping();
        }
        else
        {
            Debug.Log(_www.error);
        }
        SetPage(tempPage);
    }
    //为官网Button设置点击事件
    public void AddOpenWebEvent(GameObject obj, string url)
    {
        // The details button is looked up as a sibling of the download button under the same slot.
        obj.transform.parent.transform.Find("ParticularsButton").GetComponent<Button>().onClick.RemoveAllListeners();
        obj.transform.parent.transform.Find("ParticularsButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenURL(url);
        });
    }
    //为官网Button添加点击打开官网事件
    public void OpenURL(string url)
    {
        Debug.Log(url);
        // Every ".zip" in the address is removed before it is opened in the browser.
        Application.OpenURL(url.Replace(".zip", string.Empty));
    }
    //为下载Button设置点击事件
    public void OnClickDownlond(GameObject butObj, string url, string name, byte[] _bytes)
    {
        // Listeners are replaced, not added, because the same button is reused for a different
        // item on each page.
        butObj.GetComponent<Button>().onClick.RemoveAllListeners();
        butObj.GetComponent<Button>().onClick.AddListener(() =>
        {
            butObj.GetComponent<Button>().interactable = false;
            // A URL already present keeps its first button, so a second click on the same URL from
            // another slot does not take over the entry.
            if (!downTypeDic.ContainsKey(url))   //为downTypeDic字典添加Key-Value；Key=url,Value=butObj
            {
                downTypeDic.Add(url, butObj);
            }
            SetDownlondType(butObj, DownlondType.ziping);
            stTemplateDownloadInfo info;
            info.url = url;
            info.name = name;
            info.bytes = _bytes;
            StartCoroutine("GetDownlond", info);

            // Records the folder name that the complete dialog and the address-bar entry will use.
            downLoadName = name.Replace(".zip", string.Empty);
            GetZiping();
        });
    }
    /// <summary>
    /// Sets the button look and writes the state into assetStorePrefabObjDic under the button's
    /// parent, so the button must be a direct child of its slot.
    /// </summary>
    private void SetDownlondType(GameObject butObj, DownlondType _type)
    {
        switch (_type)
        {
            case DownlondType.completed:
                butObj.GetComponent<Button>().interactable = false;
                butObj.transform.Find("DownlondImage").GetComponent<Image>().color = Color.gray;
                butObj.transform.Find("DownlondText").GetComponent<Text>().color = Color.gray;
                butObj.transform.Find("DownlondText").GetComponent<Text>().text = "已下载";
                assetStorePrefabObjDic[butObj.transform.parent.gameObject] = DownlondType.completed;
                break;
            case DownlondType.ziping:
                butObj.GetComponent<Button>().interactable = false;
                butObj.transform.Find("DownlondImage").GetComponent<Image>().color = Color.gray;
                butObj.transform.Find("DownlondText").GetComponent<Text>().color = Color.gray;
                butObj.transform.Find("DownlondText").GetComponent<Text>().text = "下载中";
                assetStorePrefabObjDic[butObj.transform.parent.gameObject] = DownlondType.ziping;
                break;
            case DownlondType.none:
                butObj.GetComponent<Button>().interactable = true;
                butObj.transform.Find("DownlondImage").GetComponent<Image>().color = Color.white;
                butObj.transform.Find("DownlondText").GetComponent<Text>().color = Color.white;
                butObj.transform.Find("DownlondText").GetComponent<Text>().text = "下载";
                assetStorePrefabObjDic[butObj.transform.parent.gameObject] = DownlondType.none;
                break;
        }
    }
    /// <summary>
    /// Checks that a name can be a single folder and file under StreamingAssets: no separators, no
    /// invalid characters, and not empty, "." or ".." once every ".zip" is removed; for example,
    /// "a.zip" passes and "..zip" becomes "." and fails.
    /// </summary>
    private static bool IsTemplateFileName(string fileName)
    {
        if (string.IsNullOrEmpty(fileName) || fileName.IndexOfAny(new[] { '/', '\\' }) >= 0 || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
        {
            return false;
        }
        string folder = fileName.Replace(".zip", string.Empty);
        return folder.Length > 0 && folder != "." && folder != "..";
    }
    /// <summary>
    /// Returns true only when the name is valid, the Account file matches the logged-in user, and
    /// both the folder and the zip inside it exist.
    /// </summary>
    private bool GetDownlondType(string name)
    {
        if (!IsTemplateFileName(name))
        {
            return false;
        }
        UserAccountitem _useritem = new UserAccountitem(LoginAccountUI.accountInputField.text, LoginAccountUI.passwordInputField.text);
        UserAccount _userAccount = new UserAccount();
        if (File.Exists(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/Account"))
        {
            // If there is no Account file, the comparison below runs against a freshly constructed
            // UserAccount.
            SerializationController.DeseializeSceneConfig<UserAccount>(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/Account", ref _userAccount);//从Account文件反序列化账户名密码到_userAccount
        }
        if (!_userAccount.Compare(new UserAccountitem(LoginAccountUI.accountInputField.text, LoginAccountUI.passwordInputField.text)))
        {
            return false;
        }
        if (!Directory.Exists(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty)))
        {
            return false;
        }
        else if (!File.Exists(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/" + name))
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Downloads one package and stores it under StreamingAssets in a folder named after the file
    /// without ".zip", then shows the complete dialog; an existing folder skips the network
    /// request.
    /// </summary>
    private IEnumerator GetDownlond(stTemplateDownloadInfo info)
    {
        // Waits one frame first, so the click handler finishes updating button states before the
        // panels change.
        yield return null;
        if (!IsTemplateFileName(info.name))
        {
            Debug.Log("Invalid template file name: " + info.name);
            yield break;
        }
        UserAccountitem userAct = new UserAccountitem(LoginAccountUI.accountInputField.text, LoginAccountUI.passwordInputField.text);
        UserAccount userAcount = new UserAccount();
        // The folder is reused as it is; the current account is added to its Account file if
        // missing, and the dialog runs as if the download had just finished.
        if (Directory.Exists(Application.streamingAssetsPath + "/" + info.name.Replace(".zip", string.Empty)))              //本地已存在文件，则直接显示下载完成框
        {
            downloadProgressImage.transform.localPosition = Vector3.zero;
            downloadProgressImage.SetActive(true);
            downloadProgressImage.GetComponent<DOTweenAnimation>().DOPlayForward();
            if (File.Exists(Application.streamingAssetsPath + "/" + info.name.Replace(".zip", string.Empty) + "/Account"))       //判断是否存在账户名密码的账户列表文件“Account”
            {
                SerializationController.DeseializeSceneConfig<UserAccount>(Application.streamingAssetsPath + "/" + info.name.Replace(".zip", string.Empty) + "/Account", ref userAcount);
            }


            if (!userAcount.Compare(new UserAccountitem(LoginAccountUI.accountInputField.text, LoginAccountUI.passwordInputField.text)))
            {
                userAcount.UserAccountitemmap.Add(new UserAccountitem(LoginAccountUI.accountInputField.text, LoginAccountUI.passwordInputField.text));
                userAcount.Switch(); //UserAccountitemmap迭代存入Account文件列表
                SerializationController.SerializeSceneConfig<UserAccount>(Application.streamingAssetsPath + "/" + info.name.Replace(".zip", string.Empty) + "/Account", userAcount);//序列化userAcount账户名密码
            }

            // Marks the slot completed only if its button still shows this URL; for example, if
            // the download began in slot 0 on page 1 and page 2 is now showing, slot 0 holds
            // another URL and stays unchanged.
            if (downTypeDic.ContainsKey(info.url) && _downTypeDic[downTypeDic[info.url]] == info.url)     //存在获取的网址和对应的Button状态已下载的情况置为已下载
            {
                SetDownlondType(downTypeDic[info.url], DownlondType.completed);
            }
            downloadComplete_ConfirmButton.onClick.RemoveAllListeners();
            downloadComplete_ConfirmButton.onClick.AddListener(() =>
            {
                OnDownLoadConfirm();
            });
            downloadComplete_Scrollbar.size = 1;
            // Two one-second waits let the progress panel show full and then play its closing
            // animation before the complete dialog scales in.
            yield return new WaitForSeconds(1);
            downloadProgressImage.GetComponent<DOTweenAnimation>().DOPlayBackwards();
            yield return new WaitForSeconds(1);
            assetStorePrefabObj.SetActive(false);
            addressObj.SetActive(false);
            downloadCompleteImage.transform.DOScale(new Vector3(1, 1, 1), 1);
            downloadCompleteImage.SetActive(true);
            yield break;
        }
        string name = info.name;
        WWW _www = new WWW(info.url);

        downloadProgressImage.transform.localPosition = Vector3.zero;
        downloadProgressImage.SetActive(true);
        downloadProgressImage.GetComponent<DOTweenAnimation>().DOPlayForward();

        while (!_www.isDone)
        {
            // The panel bar reaches only half during transfer (progress 0.6 gives size 0.3) and is
            // set to 1 when finished, while the address-bar fill follows progress directly (0.6
            // gives 0.6).
            downloadComplete_Scrollbar.size = _www.progress * 100 * 0.005f;
            addressImage_Scrollbar.fillAmount = _www.progress * 100 * 0.01f;
            yield return null;
        }

        if (string.IsNullOrEmpty(_www.error))
        {
            yield return _www;
            // Files are written only when the folder does not exist yet; an existing folder keeps
            // its contents.
            if (!Directory.Exists(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty)))       //检查如果本地不存在已下载文件
            {
                downLoadName = name.Replace(".zip", string.Empty);
                Directory.CreateDirectory(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty));//创建文件名为zip文件名的文件路径
                // The icon is saved under the package name with ".zip" replaced by ".jpg".
                File.WriteAllBytes(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/" + name.Replace(".zip", ".jpg"), info.bytes);//写入图片文件（zip文件资源有个对应的图片资源）
                File.WriteAllBytes(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/" + name, _www.bytes);//写入zip压缩文件（用来解压的文件）

                // Advances the bar by 0.001 every 0.01 seconds until the zip is present on disk.
                while (!File.Exists(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/" + name))        //等待zip文件存在
                {
                    downloadComplete_Scrollbar.size += 0.001f;
                    yield return new WaitForSeconds(0.01f);
                }
                UserAccount userAccount = new UserAccount();
                if (File.Exists(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/Account"))
                {
                    SerializationController.DeseializeSceneConfig<UserAccount>(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/Account", ref userAccount);
                    //检查存在账户列表文件时将文件中的账户使用物体反序列化，存到空的账户列表userAccount中
                }

                // The account is appended only when it is missing, so repeat downloads by one user
                // add no duplicate entry.
                if (!userAccount.Compare(userAct))                       //比较当前账户在某个HJ的存储文件里是否存在  
                {
                    userAccount.UserAccountitemmap.Add(userAct);
                    userAccount.Switch();
                    SerializationController.SerializeSceneConfig<UserAccount>(Application.streamingAssetsPath + "/" + name.Replace(".zip", string.Empty) + "/Account", userAccount);
                    //不存在，将userAccount迭代到userAccountitemmap，用userAccountitemmap重新生成账户文件Account
                }
                else
                {
                    yield return null;
                }
            }
            // Each successful download appends one line with the file name and the is_mr flag, for
            // example "pack.zip True"; a missing file is created empty first.
            if (File.Exists(Application.streamingAssetsPath + "/down.txt"))
            {
                wirteFile(Application.streamingAssetsPath + "/down.txt", name + " " + EditProjectUI.is_mr);

            }
            else
            {
                File.WriteAllText(Application.streamingAssetsPath + "/down.txt", string.Empty, System.Text.Encoding.UTF8);
                wirteFile(Application.streamingAssetsPath + "/down.txt", name + " " + EditProjectUI.is_mr);
            }

            // Same check as in the existing-folder branch: only a button still showing this URL is
            // marked completed.
            if (downTypeDic.ContainsKey(info.url) && _downTypeDic[downTypeDic[info.url]] == info.url)     //存在获取的网址和对应的Button状态已下载的情况置为已下载
            {
                SetDownlondType(downTypeDic[info.url], DownlondType.completed);
            }

            downloadComplete_ConfirmButton.onClick.RemoveAllListeners();
            downloadComplete_ConfirmButton.onClick.AddListener(() =>
            {
                OnDownLoadConfirm();
            });  //设置下载完成进度条的Confirm按钮点击事件为确认
            downloadComplete_Scrollbar.size = 1;   //设置下载滚动条的size属性为最大，即为已下载
            yield return new WaitForSeconds(1);
            downloadProgressImage.GetComponent<DOTweenAnimation>().DOPlayBackwards(); //下载进度条反向播放
            yield return new WaitForSeconds(1);
            assetStorePrefabObj.SetActive(false);                                      //将资源商店的对应物体隐藏
            addressObj.SetActive(false);                                               //地址栏的对应物体隐藏
            downloadCompleteImage.transform.DOScale(new Vector3(1, 1, 1), 1);
            downloadCompleteImage.SetActive(true);                                    //激活下载完成画面

        }
        else
        {
            Debug.Log(_www.error);
        }
    }

    /// <summary>
    /// 设置当前页码
    /// </summary>
    /// <param name="_currentPage">当前页码</param>
    /// <param name="_maxCurrentPage">最大页码</param>
    public void SetCurrentPage(int _currentPage, int _maxCurrentPage, bool _isBo)
    {
        pageGrid.transform.Find("Text").gameObject.SetActive(false);
        pageGrid.transform.Find("Text1").gameObject.SetActive(false);
        addressUI_GotoInputField.text = _currentPage.ToString();
        // Middle window: the current page is at least four pages from both ends, so both markers
        // can apply.
        if (_currentPage >= 5 && _currentPage <= _maxCurrentPage - 4)
        {
            if (_isBo == false)
            {
                for (int i = 1; i < totalPageObjList.Count - 1; i++)
                {
                    if ((_currentPage + i - 1) <= _maxCurrentPage)
                    {
                        totalPageObjList[i].transform.Find("Text").GetComponent<Text>().text = (_currentPage + i - 1).ToString();
                    }
                }
            }
            else
            {
                // With _isBo true, button i shows current+i-2; for example, current 7 gives button
                // 1 the label 6 and button 2 the label 7.
                for (int i = 1; i < totalPageObjList.Count - 1; i++)
                {
                    if ((_currentPage + i - 2) <= _maxCurrentPage)
                    {
                        totalPageObjList[i].transform.Find("Text").GetComponent<Text>().text = (_currentPage + i - 2).ToString();
                    }
                }
            }
            pageGrid.transform.Find("Text1").gameObject.SetActive(true);
            pageGrid.transform.Find("Text1").SetSiblingIndex(2);
            // The trailing marker stays only while the window's first label is below max-4; for
            // example, label 6 with max 20 keeps it, since 6 is below 16.
            if (int.Parse(totalPageObjList[1].transform.Find("Text").GetComponent<Text>().text) < _maxCurrentPage - 4)
            {
                pageGrid.transform.Find("Text").gameObject.SetActive(true);
            }
            else
            {
                pageGrid.transform.Find("Text").gameObject.SetActive(false);
            }
            pageGrid.transform.Find("Text").SetSiblingIndex(pageGrid.transform.childCount - 2);
        }
        else if (_currentPage < 5 && _maxCurrentPage > 6)
        {
            // Near the start: the buttons before the last get labels 1, 2, 3, and so on, and only
            // the trailing marker is shown.
            if (_currentPage >= 1)
            {
                for (int i = 0; i < totalPageObjList.Count - 1; i++)
                {
                    totalPageObjList[i].transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
                }
            }
            pageGrid.transform.Find("Text").gameObject.SetActive(true);
            pageGrid.transform.Find("Text1").gameObject.SetActive(false);
            pageGrid.transform.Find("Text").SetSiblingIndex(pageGrid.transform.childCount - 2);
        }
        else if (_currentPage > _maxCurrentPage - 5 && _maxCurrentPage > 6)
        {
            if (_currentPage <= _maxCurrentPage)
            {
                // Near the end: buttons 1 to Count-2 get labels from max-(Count-2) up to max-1;
                // for example, seven buttons and max 20 give labels 15 to 19.
                for (int i = totalPageObjList.Count - 2; i >= 1; i--)
                {
                    totalPageObjList[totalPageObjList.Count - 1 - i].transform.Find("Text").GetComponent<Text>().text = (_maxCurrentPage - i).ToString();
                }
            }
            pageGrid.transform.Find("Text1").gameObject.SetActive(true);
            pageGrid.transform.Find("Text").gameObject.SetActive(false);
            pageGrid.transform.Find("Text1").SetSiblingIndex(2);
        }
        addressUI_GotoInputField.text = _currentPage.ToString();
    }

    /// <summary>
    /// 为页码按钮设置点击事件
    /// </summary>
    private void OnClickTotalPageObj()
    {
        // Each handler reads its own button's label when clicked, so the page it loads follows
        // whatever SetCurrentPage last wrote.
        foreach (GameObject go in totalPageObjList)
        {
            Button but = go.GetComponent<Button>();
            but.onClick.RemoveAllListeners();
            but.onClick.AddListener(() =>
            {
                int value = int.Parse(go.transform.Find("Text").GetComponent<Text>().text);
                foreach (GameObject _go in totalPageObjList)
                {
                    _go.GetComponent<Button>().interactable = true;
                }
                Debug.Log(value);
                tempPage = value;
                StartCoroutine(GetInitIE(value));
                // Disabled after the loop re-enables every button, so the clicked page is the one
                // left disabled.
                but.interactable = false;
            });
        }
    }
    /// <summary>
    /// Stores the toggle, switches the project type to "TemplateProject" and then opens the folder
    /// named by downLoadName, which is set when the download starts or its files are written.
    /// </summary>
    private void OnDownLoadConfirm()
    {
        if (downloadComplete_IfToggle.isOn)
        {
            Global.PlayerPrefsEncrypt.SetString("IfToggle", "true");
        }
        else if (!downloadComplete_IfToggle.isOn)
        {
            Global.PlayerPrefsEncrypt.SetString("IfToggle", "false");
        }
        Singleton<VersionCompatibility>.Instance.mProjectType = "TemplateProject";          //当下载完确认后再加载到对应项目
        EditProjectUI.Instance.OnClickVacancy(downLoadName, false);
        downloadCompleteImage.GetComponent<DOTweenAnimation>().DOPlayBackwards();
    }
    /// <summary>
    /// With _isbo true, it moves the panel to the address-bar entry over 0.8 seconds after a
    /// 0.2-second delay and shows the entry with the download name; the Size button is the only
    /// caller shown, and it passes true.
    /// </summary>
    private void GetSize(Transform tran, Vector3 vect, bool _isbo)
    {
        if (_isbo)
        {
            tran.DOMove(vect, 0.8f).SetDelay(0.2f);
            tran.DOPlayForward();
            addressObj.SetActive(true);
            addressPrefabObj.transform.Find("NameText").GetComponent<Text>().text = downLoadName;
            // The name text is passed to StartScript.TextSize together with the value 394.
            StartScript.TextSize(addressPrefabObj.transform.Find("NameText").GetComponent<Text>(), 394);
            addressPrefabObj.SetActive(true);
            tran.GetComponent<DOTweenAnimation>().DOPlayBackwards();
        }
        else
        {
            tran.DOMove(vect, 1).PlayForward();
            tran.GetComponent<DOTweenAnimation>().DOPlayBackwards();
        }
    }
    /// <summary>
    /// Appends one line to the file; FileInfo.AppendText creates the file if it does not exist.
    /// </summary>
    private void wirteFile(string path, string info)
    {
        FileInfo fileInfo = new FileInfo(path);
        StreamWriter sw;
        sw = fileInfo.AppendText();
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }
}
