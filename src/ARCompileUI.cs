using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace ARCompileUI
{
    /// <summary>
    /// The AR page editor: keeps the link buttons, text buttons and content pages of Canvas/ARUI
    /// (each marked "type:link", "type:text" or "type:Contenttext"), registered when found or made;
    /// a click opens the panel of the element, SetData saves them all to the project XML.
    /// </summary>
    public class ARCompileUI : MonoBehaviour
    {
        public static ARCompileUI Instance;

        public Dictionary<GameObject, LinkAttribute> linkButDic = new Dictionary<GameObject, LinkAttribute>();
        public Dictionary<GameObject, TextAttribute> textButDic = new Dictionary<GameObject, TextAttribute>();
        public Dictionary<GameObject, ContentTextAttribute> textContentDic = new Dictionary<GameObject, ContentTextAttribute>();

        private Transform arUI;

        void Awake()
        {
            Instance = GetComponent<ARCompileUI>();
            arUI = GameObject.Find("Canvas/ARUI").transform;
        }

        void Start()
        {
            // The elements already on the page are registered as they are found.
            foreach (Transform child in arUI)
            {
                string type = StartScript.GetValue(child.gameObject, "type");
                if (type != string.Empty)
                {
                    Register(child.gameObject, type);
                }
            }
        }

        /// <summary>
        /// The element of a saved entry: found by name on the page or made, placed as saved and
        /// registered with the entry's values.
        /// </summary>
        public GameObject GetObj(UICreateXml.xmlData data)
        {
            GameObject go = Find(data.Name, data.Type, data.Uuid);
            // The element keeps its saved uuid, not the one it got when registered.
            if (!string.IsNullOrEmpty(data.Uuid))
            {
                go.transform.Find("uuid:" + StartScript.GetUUID(go)).name = "uuid:" + data.Uuid;
            }
            go.transform.localPosition = data.Position;
            go.transform.localScale = data.Scale;
            go.GetComponent<RectTransform>().sizeDelta = data.Size;
            go.transform.SetSiblingIndex(data.SiblingIndex);
            if (data.Type == "link")
            {
                LinkAttribute key = linkButDic[go];
                key.Uuid = StartScript.GetUUID(go);
                key.Path = data.Path;
                key.BackPath = data.ButtonPath;
                key.BackName = FileName(data.ButtonPath);
            }
            else if (data.Type == "text")
            {
                TextAttribute key = textButDic[go];
                key.Uuid = StartScript.GetUUID(go);
                key.BackPath = data.ButtonPath;
                key.BackName = FileName(data.ButtonPath);
                key.Volume = data.VolumeValue;
                if (!string.IsNullOrEmpty(data.Path))
                {
                    SetContent(go, data.Path);
                }
            }
            else
            {
                // The page shows its saved opacity before its panel reads it.
                Image image = go.GetComponent<Image>();
                image.color = new Color(image.color.r, image.color.g, image.color.b, data.VolumeValue);
                textContentDic[go].Volume = data.VolumeValue;
                textContentDic[go].Uuid = StartScript.GetUUID(go);
            }
            return go;
        }

        /// <summary>
        /// Links the text button to the content page whose data file is name (made when the AR page
        /// has no page of that name).
        /// </summary>
        public void SetContent(GameObject button, string name)
        {
            TextAttribute key = textButDic[button];
            key.ContentName = name;
            key.ContentObj = Find(name, "Contenttext", null);
            key.TextAttributeName = name;
        }

        /// <summary>
        /// Removes an element from the page; its entry leaves the XML on the next save.
        /// </summary>
        public void DeleteObj(GameObject go)
        {
            // A deleted page closes in the page editor, so its file is not written again.
            if (textContentDic.ContainsKey(go))
            {
                TextEditManager.Instance.Load(null);
            }
            Destroy(go);
        }

        /// <summary>
        /// Saves every element (and the open page's contents); deleted ones lose their entry first
        /// (an element made again under the same name keeps its new one) and are dropped.
        /// </summary>
        public void SetData()
        {
            TextEditManager.Instance.Save();
            foreach (LinkAttribute key in linkButDic.Values.OrderBy(k => k.ThisObj != null))
            {
                LinkUI.Instance.SetData(key.ThisObj, key);
            }
            foreach (TextAttribute key in textButDic.Values.OrderBy(k => k.ThisObj != null))
            {
                TextUI.Instance.SetData(key.ThisObj, key);
            }
            foreach (ContentTextAttribute key in textContentDic.Values.OrderBy(k => k.ThisObj != null))
            {
                TextAndTextureUI.Instance.SetData(key.ThisObj, key);
            }
            RemoveDeleted(linkButDic);
            RemoveDeleted(textButDic);
            RemoveDeleted(textContentDic);
        }

        static void RemoveDeleted<T>(Dictionary<GameObject, T> dic)
        {
            foreach (GameObject go in new List<GameObject>(dic.Keys))
            {
                if (go == null)
                {
                    dic.Remove(go);
                }
            }
        }

        // The page element of that name, made (an Image with its markers) when there is none.
        GameObject Find(string name, string type, string uuid)
        {
            Transform t = arUI.Find(name);
            GameObject go;
            if (t != null)
            {
                go = t.gameObject;
            }
            else
            {
                go = new GameObject(name, typeof(RectTransform));
                go.transform.SetParent(arUI, false);
                go.AddComponent<Image>();
                StartScript.insert_value(go, "type", type);
                if (!string.IsNullOrEmpty(uuid))
                {
                    StartScript.insert_value(go, "uuid", uuid);
                }
            }
            Register(go, type);
            return go;
        }

        void Register(GameObject go, string type)
        {
            if (linkButDic.ContainsKey(go) || textButDic.ContainsKey(go) || textContentDic.ContainsKey(go))
            {
                return;
            }
            string uuid = StartScript.GetUUID(go);
            if (uuid == string.Empty)
            {
                uuid = Guid.NewGuid().ToString();
                StartScript.insert_value(go, "uuid", uuid);
            }
            // The entry of each element is named after it; a page's name is its data file.
            if (type == "link")
            {
                linkButDic.Add(go, new LinkAttribute { ThisObj = go, Type = go.name, Uuid = uuid });
            }
            else if (type == "text")
            {
                textButDic.Add(go, new TextAttribute { ThisObj = go, Type = go.name, Uuid = uuid, Volume = 1 });
            }
            else
            {
                textContentDic.Add(go, new ContentTextAttribute { ThisObj = go, Type = go.name, Uuid = uuid, Volume = go.GetComponent<Image>().color.a });
            }
            UIEventListener.Get(go).onPointerClick = Select;
        }

        // A click on an element opens it in its panel.
        void Select(GameObject go)
        {
            if (linkButDic.ContainsKey(go))
            {
                LinkUI.Instance.SetOBJ(go);
            }
            else if (textButDic.ContainsKey(go))
            {
                TextUI.Instance.SetOBJ(go);
            }
            else
            {
                TextAndTextureUI.Instance.SetOBJ(go);
                TextEditManager.Instance.Load(go.name);
            }
        }

        static string FileName(string path)
        {
            return string.IsNullOrEmpty(path) ? null : System.IO.Path.GetFileName(StartScript.WindowsToIOS(path));
        }
    }
}
