using UnityEngine;

/// <summary>
/// Global commands by name: "owner.Window_op" names a window under Canvas (e.g.
/// "nzq.ColorWindow_op" the colour window).
/// </summary>
public static class test_global
{
    /// <summary>
    /// "active" shows the named window (inactive windows too), so its Awake has run before the
    /// caller fills it.
    /// </summary>
    public static void _a(string target, string op, object arg)
    {
        string name = target.Substring(target.LastIndexOf('.') + 1);
        if (name.EndsWith("_op"))
        {
            name = name.Substring(0, name.Length - 3);
        }
        Transform window = GameObject.Find("Canvas").transform.Find(name);
        if (window == null)
        {
            Debug.LogWarning("test_global: no window " + name);
            return;
        }
        if (op == "active")
        {
            window.gameObject.SetActive(true);
        }
    }
}
