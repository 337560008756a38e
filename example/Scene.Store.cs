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
        // Login panel, shown by AssetBundleManager; the component starts disabled.
        Add<InputField>("Canvas/LoginAccountUI/LoginAccountObj/AccountInputField");
        Add<InputField>("Canvas/LoginAccountUI/LoginAccountObj/PasswordInputField");
        Make("Canvas/LoginAccountUI/LoginAccountObj").SetActive(false);
        Add<LoginAccountUI>("Canvas/LoginAccountUI").enabled = false;

        // The loading screen prefab (Prefabs/loading) and the manager that builds it.
        GameObject loading = new GameObject("loading", typeof(RectTransform), typeof(Image));
        Engine.MakeAsset(loading);
        Resources.RegisterPrefab("Prefabs/loading", loading);
        Add<AssetBundleManager>("Canvas/AssetBundleManager");
    }
}
