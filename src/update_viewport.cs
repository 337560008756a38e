using UnityEngine;

/// <summary>
/// Keeps the forward camera's viewport on the whole screen while enabled; the goods store turns it
/// off while it is open.
/// </summary>
public class update_viewport : MonoBehaviour
{
    void Update()
    {
        lightCamera.fc.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
    }
}
