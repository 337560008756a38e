using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The project panel: the files of the open project (EditProjectUI.btn_path) by folder.
/// </summary>
public class ProjectUI : MonoBehaviour
{
    public static ProjectUI Instance;

    // Names of the image files in the project's Texture/ folder.
    public List<string> textureList = new List<string>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Rereads the project's Texture/ folder (made when missing) before the picker lists it.
    /// </summary>
    public void GetTexture()
    {
        string dir = EditProjectUI.btn_path + "Texture/";
        Directory.CreateDirectory(dir);
        textureList.Clear();
        foreach (string file in Directory.GetFiles(dir))
        {
            if (!file.EndsWith(".meta"))
            {
                textureList.Add(Path.GetFileName(file));
            }
        }
    }
}
