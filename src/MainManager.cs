using UnityEngine;

/// <summary>
/// The main manager object; it also carries the MouseManager.
/// </summary>
public class MainManager : MonoBehaviour
{
    public static MainManager Instance;

    void Awake()
    {
        Instance = this;
    }
}
