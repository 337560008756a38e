/*
 * Holds the plane, cube and sphere template objects whose meshes video objects copy; Awake
 * publishes this instance as Instance.
 */
using UnityEngine;

public class VideoManager:MonoBehaviour
{
    private static VideoManager _instance;
    public static VideoManager Instance
    {
        get
        {
            return _instance;
        }
    }
    //视频的物体
    public GameObject planeObject;
    public GameObject cubeObject;
    public GameObject sphereObject;

    void Awake()
    {
        _instance = this;
    }
}
