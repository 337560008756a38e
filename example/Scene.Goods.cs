using System.Collections.Generic;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using TurningNamespace;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The goods store (EnvironmentObjUI with DataBase, closed until the menu button opens
/// it): category grids, breadcrumbs, effect toggles, product slot, pager and payconfirm panel;
/// "Scene" with update_viewport; the purchase dialog prefab; the view switch (UIScene).
/// </summary>
public static partial class Scene
{
    static void Build_09_Goods()
    {
        const string g = "Canvas/EnvironmentObjUI/";
        const string t = g + "Mask/Grid/TypeContentGrid/";
        // Templates of the category, subcategory and tag buttons.
        Add<Button>(t + "TypeAGrid/TypeAButton");
        Text(t + "TypeAGrid/TypeAButton/Text", "");
        Text(t + "TypeBGrid/TypeBButton/Text", "").gameObject.AddComponent<Button>();
        Text(t + "TagGrid/TagButton/Text", "");
        foreach (string n in new[] { "TypeAGrid/TypeAButton", "TypeBGrid/TypeBButton", "TagGrid/TagButton" })
        {
            Make(t + n).SetActive(false);
        }
        Add<Button>(t + "TypeBGrid/UnfoldButton");
        Add<Image>(t + "TypeBGrid/UnfoldButton/UnfoldImage");
        Add<Image>(t + "TypeBGrid/UnfoldButton/PackUPImage").gameObject.SetActive(false);
        Add<Image>(t + "TypeBBackImage");
        ToggleGroup effects = Add<ToggleGroup>(t + "EffectGrid");
        for (int i = 1; i <= 3; i++)
        {
            Toggle toggle = Add<Toggle>(t + "EffectGrid/EffectToggle" + i);
            toggle.group = effects;
            toggle.isOn = i == 1;
        }

        // Breadcrumbs: store / category / subcategory.
        const string l = g + "Mask/Grid/LocationPathGrid/";
        foreach (string n in new[] { "Location1", "Location2", "Location3" })
        {
            Add<LayoutElement>(l + n);
            Text(l + n + "/Text", n == "Location1" ? "商城" : "");
        }
        Make(l + "Location3").SetActive(false);
        Text(l + "SeparatorObj", ">");

        // Product slot, copied for each product of a page.
        const string s = g + "Mask/Grid/ContentMask/ContentGrid/ContentParent/";
        Add<Image>(s + "Button");
        Text(s + "Image/NameText", "");
        Text(s + "InfoText", "");
        Text(s + "DiscountText", "").gameObject.SetActive(false);
        Add<Button>(s + "AuditionButton");
        Add<MediaPlayer>(s + "AuditionButton/Media").gameObject.SetActive(false);
        Make(s + "AuditionButton").SetActive(false);
        Add<Button>(s + "DownLoadButton");
        Text(s + "DownLoadButton/Text", "下载");
        Add<Image>(s + "CompleteImage");
        Text(s + "CompleteImage/Text", "");
        Make(s + "CompleteImage").SetActive(false);
        Add<Image>(s + "SliderBackImage");
        Add<Slider>(s + "SliderBackImage/Slider");
        Make(s + "SliderBackImage").SetActive(false);
        Add<ProductControl>(s.TrimEnd('/')).gameObject.SetActive(false);
        Add<Scrollbar>(g + "Scrollbar");
        Add<ScrollRect>(g + "Mask/ContentImage");

        // Pager: left arrow, the page item template, right arrow, then the page items.
        const string p = g + "Mask/Grid/PageGrid/";
        Turning turning = Add<Turning>(p.TrimEnd('/'));
        turning.leftButton = Add<Button>(p + "Content/LeftButton");
        Button item = Add<Button>(p + "Content/PageItem");
        Text(p + "Content/PageItem/Text", "1");
        Add<PageItem>(p + "Content/PageItem").mPageItemBtn = item;
        item.gameObject.SetActive(false);
        turning.rightButton = Add<Button>(p + "Content/RightButton");
        turning.prefabObj = item.gameObject;
        turning.fatherobj = Make(p + "Content").transform;
        turning.contentmap = new List<Transform> { turning.leftButton.transform, item.transform, turning.rightButton.transform };
        turning.mPageItemsList = new List<PageItem>();
        turning.totalpage = Text(p + "TotalText", "");
        turning.shuru = Add<InputField>(p + "InputField");
        turning.Gotobtn = Add<Button>(p + "GoButton");
        Add<DataBase>(g.TrimEnd('/'));
        GameObject goods = Add<EnvironmentObjUI>(g.TrimEnd('/')).gameObject;
        goods.SetActive(false);

        // "Did the payment go through?" panel: both buttons reload the page.
        Add<Button>("Canvas/payconfirm/s/confirm");
        Add<Button>("Canvas/payconfirm/s/confirm1");
        Make("Canvas/payconfirm").transform.localScale = Vector3.zero;

        // Purchase dialog prefab, grown by its tween.
        Add<RawImage>("PayCOnfirmUI/Image");
        foreach (string n in new[] { "NameText", "PriceText", "DiscountText" })
        {
            Text("PayCOnfirmUI/" + n, "");
        }
        Add<Button>("PayCOnfirmUI/PayButton");
        Add<Button>("PayCOnfirmUI/CloseButton");
        Add<PayConfirmUI>("PayCOnfirmUI");
        DOTweenAnimation tween = Add<DOTweenAnimation>("PayCOnfirmUI");
        tween.endValueV3 = Vector3.one;
        tween.duration = 0.3f;
        GameObject dialog = Make("PayCOnfirmUI");
        Engine.MakeAsset(dialog);
        Resources.RegisterPrefab("Prefabs/PayCOnfirmUI", dialog);

        // The forward camera's viewport keeper (the camera: Build_10), the view switch.
        Add<update_viewport>("Scene");
        const string u = "Canvas/UIScene/";
        Add<Button>(u + "BackImage2/2DButton");
        Add<Button>(u + "SceneButton");
        Add<Button>(u + "EnvironmentButton");
        Add<Button>(u + "VideoWarehouseButton");
        Make(u + "ARBackImage");
        Add<UIScene>(u.TrimEnd('/'));

        // The menu button that opens the store in environment mode.
        Add<Button>("Canvas/GoodsStoreButton").onClick.AddListener(() =>
        {
            goods.SetActive(true);
            UIScene.Instance.Init();
        });
    }
}
