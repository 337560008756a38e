// Stand-in of Unity's Application (UnityEngine): the data folders, which the host points at a data
// folder (public setters), and OpenURL, which only prints the address.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string root = Directory.GetCurrentDirectory().Replace('\\', '/');

        public static string dataPath { get; set; } = root + "/Assets";
        public static string streamingAssetsPath { get; set; } = root + "/Assets/StreamingAssets";
        public static string persistentDataPath { get; set; } = root + "/persistent";

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }
}
