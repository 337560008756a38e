using UnityEngine;

/// <summary>
/// The AR camera's recognition image: its path in the project (e.g. "Texture\a.png") and its name.
/// </summary>
public class ARCameraInit : MonoBehaviour
{
    public static ARCameraInit Instance;

    public string pathStr;
    public string nameStr;

    void Awake()
    {
        Instance = GetComponent<ARCameraInit>();
    }
}
