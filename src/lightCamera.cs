using UnityEngine;

/// <summary>
/// The scene's cameras: fc the forward (perspective) camera object, tc the top (orthographic) one;
/// IsTopCamera is true while the top view is in use.
/// </summary>
public static class lightCamera
{
    static GameObject _fc;
    static GameObject _tc;

    public static bool IsTopCamera;

    public static GameObject fc
    {
        get
        {
            if (_fc == null) _fc = GameObject.Find("ForwardCamera");
            return _fc;
        }
    }

    public static GameObject tc
    {
        get
        {
            if (_tc == null) _tc = GameObject.Find("TopCamera");
            return _tc;
        }
    }
}
