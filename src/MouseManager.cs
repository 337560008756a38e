using UnityEngine;

/// <summary>
/// Scene mouse handling; isThis is false while a panel (the motion node editor) has the mouse.
/// </summary>
public class MouseManager : MonoBehaviour
{
    public bool isThis = true;
}
