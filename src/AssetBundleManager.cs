/*
 * Keeps one scene-wide manager. On wake it unloads every asset bundle held in the static
 * dictionary and clears both dictionaries. If no Instance is set yet, it starts GetTable and
 * records itself as Instance. GetTable waits a tenth of a second, builds a hidden "Loading" UI
 * child from a cached prefab, then turns on the login UI and sets isBo. The instantiate helpers
 * fetch a prefab from the "Prefabs" group through ResourcesManger and can parent the copy, and
 * GetName parents it under the scene's Canvas.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager:MonoBehaviour
{
    GameObject uiObj;
    GameObject uiObj2;
    /// <summary>
    /// Static, so it outlives any one manager; the loading prefab is looked up only while this is
    /// still null.
    /// </summary>
    public static UnityEngine.Object loadingObj = null;
    public bool isBo;

    /// <summary>
    /// Static, so bundles stored here by one manager are still present when a later manager wakes
    /// and unloads them.
    /// </summary>
    public static Dictionary<string, AssetBundle> assetBundleDic = new Dictionary<string, AssetBundle>();
    public Dictionary<string, UnityEngine.Object> assetBundleObjDic = new Dictionary<string, UnityEngine.Object>();
    List<string> prefabNameList = new List<string>();
    List<string> assetNameList = new List<string>();

    void Awake()
    {
        foreach (var item in assetBundleDic.Values)
        {
            if (item != null)
            {
                Debug.Log(item.name);
                // Unload(false) frees the bundle itself but leaves objects already loaded from it
                // in the scene.
                item.Unload(false);
            }

        }
        assetBundleDic.Clear();
        assetBundleObjDic.Clear();
        // Instance is assigned only after the coroutine starts, so a manager that wakes while
        // Instance is already set skips GetTable.
        if (Instance == null)
        {
            StartCoroutine(GetTable());
            Instance = GetComponent<AssetBundleManager>();
        }
    }

    public GameObject GetName(string name)
    {
        GameObject obj = instantiate(name, GameObject.Find("Canvas").gameObject);
        return obj;
    }
    IEnumerator delay_unload(AssetBundle ab)
    {
        yield return new WaitForSeconds(2.0f);
        ab.Unload(false);

    }
    public GameObject GetObjName(string name)
    {
        GameObject obj = instantiate(name);
        return obj;
    }
    public GameObject instantiate(string name, GameObject parentObj = null)
    {
        GameObject prefab = ResourcesNamespace.ResourcesManger.Instance.GetPrefab("Prefabs", name);
        GameObject objf = ResourcesNamespace.ResourcesManger.Instance.Instantiate<GameObject>(prefab);
        if (parentObj != null)
        {
            // Setting transform.parent keeps the copy's world position rather than its local one.
            objf.transform.parent = parentObj.transform;
        }

        return objf;
    }

    void Update()
    {
    }

    public static AssetBundleManager Instance;


    IEnumerator GetTable()
    {
        yield return new WaitForSeconds(0.1f);
        if (loadingObj == null)
        {
            loadingObj = ResourcesNamespace.ResourcesManger.Instance.GetPrefab("Prefabs", "loading");
        }
        uiObj = (GameObject)UnityEngine.Object.Instantiate(loadingObj);
        uiObj.name = "Loading";
        uiObj.transform.parent = this.transform;
        // A zero anchored position and zero offsets make the rect match its anchors exactly.
        uiObj.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        uiObj.transform.localScale = Vector3.one;
        uiObj.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        uiObj.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        uiObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        uiObj.SetActive(false);
        LoginAccountUI.Instance.enabled = true;
        LoginAccountUI.Instance.loginAccountObj.SetActive(true);
        isBo = true;
    }


}
