using UnityEngine;

/// <summary>
/// Keeps the forward camera's viewport on the scene view (viewRect, normalised) while enabled; the
/// goods store turns it off while it is open.
/// </summary>
public class update_viewport : MonoBehaviour
{
    public Rect viewRect = new Rect(0, 0, 1, 1);

    void Update()
    {
        lightCamera.fc.GetComponent<Camera>().rect = viewRect;
    }
}
