using UnityEngine;

/// <summary>
/// A menu title: _isActive keeps its drop-down (OnDrag1 child) shown when the user presses elsewhere.
/// </summary>
public class TitleTest : MonoBehaviour
{
    public bool _isActive;
}
