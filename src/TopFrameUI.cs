using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Top frame: the scene's objects by type. Each list starts with two entries that are not scene
/// objects (its header and template).
/// </summary>
public class TopFrameUI : MonoBehaviour
{
    public static TopFrameUI Instance;

    public Dictionary<string, List<GameObject>> typeDic = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }
}
