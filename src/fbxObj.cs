using UnityEngine;

/// <summary>
/// Marks an imported FBX model; preview copies switch it off.
/// </summary>
public class fbxObj : MonoBehaviour
{
}
