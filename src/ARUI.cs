using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The AR page (Canvas/ARUI) holding the link buttons, text buttons and content pages.
/// </summary>
public class ARUI : MonoBehaviour
{
    public static ARUI Instance;

    void Awake()
    {
        Instance = GetComponent<ARUI>();
    }

    /// <summary>
    /// Loads the project image at path (relative to the project, e.g. "Texture/a.png") onto target.
    /// </summary>
    public void SetImgae(Image target, string path)
    {
        string file = StartScript.WindowsToIOS(EditProjectUI.btn_path + path);
        // Read like the picker reads it: the frame waits for the file.
        WWW www = new WWW(file);
        while (!www.isDone)
        { }
        if (www.error != null)
        {
            Debug.LogWarning(www.error);
            return;
        }
        Texture2D tex = www.texture;
        www.Dispose();
        tex.name = Path.GetFileName(file);
        target.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        target.sprite.name = tex.name;
        target.enabled = true;
    }
}
