using System.IO;
using UnityEngine;

/// <summary>
/// Reads the two key=value tables shipped in StreamingAssets: game.txt (store addresses, page size)
/// and attribute.txt (names of new scene objects). Lines starting with '#' are comments.
/// </summary>
public static class GetTable
{
    public static string GetGame(string key)
    {
        return Read("game.txt", key);
    }

    public static string GetAttribute(string key)
    {
        return Read("attribute.txt", key);
    }

    // A missing key gives null.
    static string Read(string file, string key)
    {
        foreach (string line in File.ReadAllLines(Application.streamingAssetsPath + "/" + file))
        {
            int i = line.IndexOf('=');
            if (i > 0 && line.Substring(0, i).Trim() == key)
            {
                return line.Substring(i + 1).Trim();
            }
        }
        return null;
    }
}
