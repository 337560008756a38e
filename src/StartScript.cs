using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers shared by the panels: paths, the "key:value" marker children of scene objects, copies of
/// built-in assets, label and list tweaks, server JSON.
/// </summary>
public static class StartScript
{
    // Windows separators to the forward slashes the rest of the editor compares with.
    public static string WindowsToIOS(string path)
    {
        return path.Replace("\\", "/");
    }

    // Adds the inactive marker child "key:value" that saves and loads read back.
    public static void insert_value(GameObject go, string key, string value)
    {
        GameObject marker = new GameObject();
        marker.name = key + ":" + value;
        marker.transform.SetParent(go.transform);
        marker.SetActive(false);
    }

    public static string GetUUID(GameObject go)
    {
        return GetValue(go, "uuid");
    }

    // The "name:" marker, or the object's own name when it has none.
    public static string GetName(GameObject go)
    {
        string name = GetValue(go, "name");
        return name == string.Empty ? go.name : name;
    }

    // The value of the "key:" marker, or "" when there is none.
    public static string GetValue(GameObject go, string key)
    {
        foreach (Transform child in go.transform)
        {
            if (child.name.StartsWith(key + ":"))
            {
                return child.name.Substring(key.Length + 1);
            }
        }
        return string.Empty;
    }

    // Copies the built-in assets of srcDir (no .meta files) into dstDir; files the project
    // already has are kept. tag is the kind of project they are copied for ("AR").
    public static void SetCopy(string srcDir, string dstDir, string tag)
    {
        foreach (string file in Directory.GetFiles(srcDir))
        {
            string dst = dstDir + "/" + Path.GetFileName(file);
            if (!file.EndsWith(".meta") && !File.Exists(dst))
            {
                File.Copy(file, dst);
            }
        }
    }

    // Shortens a label that is wider than maxWidth, ending it with "...".
    public static void TextSize(Text text, float maxWidth)
    {
        string full = text.text;
        int length = full.Length;
        while (text.preferredWidth > maxWidth && length > 0)
        {
            length--;
            text.text = full.Substring(0, length) + "...";
        }
    }

    // One wheel notch scrolls about one list line.
    public static void SetScrollSensitivity(ScrollRect scroll)
    {
        scroll.scrollSensitivity = 20;
    }

    // The server's text may start with a byte order mark or other bytes before the JSON object.
    public static string SetSortJson(string json)
    {
        int start = json.IndexOf('{');
        return start > 0 ? json.Substring(start) : json;
    }
}
