using UnityEngine;

/// <summary>
/// On the node preview image: center is the object the node preview camera looks at.
/// </summary>
public class TestCube : MonoBehaviour
{
    public GameObject center;
}
