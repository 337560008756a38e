using UnityEngine;

namespace Global
{
    /// <summary>
    /// Settings kept in PlayerPrefs. The only value stored is the download box's IfToggle choice,
    /// which nothing reads back, so it is kept as given.
    /// </summary>
    public static class PlayerPrefsEncrypt
    {
        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }
    }
}
