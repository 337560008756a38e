using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Template store (AssetStoreUI) and the button that opens it, the loading screen prefab and
    /// AssetBundleManager, the login panel (LoginAccountUI), the card template buttons (Jieya).
    /// </summary>
    static void Build_08_Store()
    {
        const string s = "Canvas/AssetStoreUI/";
        // Item slot: AssetStoreUI copies it fifteen times.
        const string slot = s + "Scroll View/Viewport/Content/Button/";
        Add<RawImage>(slot + "IconImage");
        Text(slot + "NameText", "");
        Add<Button>(slot + "DownlondButton");
        Add<Image>(slot + "DownlondButton/DownlondImage");
        Text(slot + "DownlondButton/DownlondText", "下载");
        Add<Button>(slot + "ParticularsButton");
        Make(slot).SetActive(false);

        // Address bar: the small progress bar the progress box shrinks into.
        Add<Image>(s + "AddressUI/AddressImage/prefabObj/Image");
        Add<Button>(s + "AddressUI/AddressImage/prefabObj/CloseButton");
        Add<Button>(s + "AddressUI/AddressImage/prefabObj/OpenButton");
        Text(s + "AddressUI/AddressImage/prefabObj/NameText", "");
        Make(s + "AddressUI/AddressImage/prefabObj").SetActive(false);
        Make(s + "AddressUI/AddressImage").SetActive(false);

        // Pager: seven page buttons (six, then the last page) with "..." before and after the middle run.
        const string grid = s + "AddressUI/PageGrid/Grid/";
        Add<Button>(grid + "PageButtonObj");
        Text(grid + "PageButtonObj/Text", "");
        Make(grid + "PageButtonObj").SetActive(false);
        List<GameObject> pages = new List<GameObject>();
        for (int i = 1; i <= 7; i++)
        {
            pages.Add(Add<Button>(grid + "PageButton" + i).gameObject);
            Text(grid + "PageButton" + i + "/Text", i.ToString());
            pages[i - 1].SetActive(false);
        }
        Text(grid + "Text", "...").gameObject.SetActive(false);
        Text(grid + "Text1", "...").gameObject.SetActive(false);
        Text(s + "AddressUI/PageGrid/Text", "");
        Add<Button>(s + "AddressUI/PageGrid/PageUpButton");
        Add<Button>(s + "AddressUI/PageGrid/PageDownButton");
        Add<InputField>(s + "AddressUI/PageGrid/GoToInputField");
        Add<Button>(s + "AddressUI/PageGrid/GoToInputField/GoButton");

        // Progress box and completion box: hidden at scale 0, their animations grow them to full size.
        Add<Button>(s + "DownloadProgressImage/SizeButton");
        Add<Button>(s + "DownloadProgressImage/CloseButton");
        Add<Scrollbar>(s + "DownloadProgressImage/Scrollbar");
        Add<Button>(s + "DownloadCompleteImage/ConfirmButton");
        Add<Toggle>(s + "DownloadCompleteImage/IfToggle");
        Add<Button>(s + "DownloadCompleteImage/CloseButton");
        foreach (string box in new[] { "DownloadProgressImage", "DownloadCompleteImage" })
        {
            DOTweenAnimation anim = Add<DOTweenAnimation>(s + box);
            anim.endValueV3 = Vector3.one;
            anim.duration = 0.5f;
            Make(s + box).transform.localScale = Vector3.zero;
            Make(s + box).SetActive(false);
        }
        Make(s + "LoginTween").SetActive(false);
        AssetStoreUI store = Add<AssetStoreUI>("Canvas/AssetStoreUI");
        store.totalPageObjList = pages;

        store.gameObject.SetActive(false);

        // The menu button that shows the store (it opens its first page when shown).
        Add<Button>("Canvas/AssetStoreButton").onClick.AddPersistentListener(() => store.gameObject.SetActive(true));

        // Login panel, shown by AssetBundleManager; the component starts disabled.
        Add<InputField>("Canvas/LoginAccountUI/LoginAccountObj/AccountInputField");
        Add<InputField>("Canvas/LoginAccountUI/LoginAccountObj/PasswordInputField");
        Make("Canvas/LoginAccountUI/LoginAccountObj").SetActive(false);
        Add<LoginAccountUI>("Canvas/LoginAccountUI").enabled = false;

        // The loading screen prefab (Prefabs/loading) and the manager that builds it.
        GameObject loading = new GameObject("loading", typeof(RectTransform), typeof(Image));
        ((RectTransform)loading.transform).anchorMin = Vector2.zero;
        ((RectTransform)loading.transform).anchorMax = Vector2.one;
        Engine.MakeAsset(loading);
        Resources.RegisterPrefab("Prefabs/loading", loading);
        Add<AssetBundleManager>("Canvas/AssetBundleManager");
        Rect("Canvas/AssetBundleManager", 0, 0, 1920, 1080);

        // Card template: zip the folder, import it back.
        Jieya jieya = Add<Jieya>("Canvas/Jieya");
        jieya.but1 = Add<Button>("Canvas/Jieya/ZipButton");
        jieya.but2 = Add<Button>("Canvas/Jieya/ImportButton");
    }
}
