/*
 * Every physics step, pins this object to its parent's origin with no rotation and sets its X and
 * Z scale to match the aspect ratio of its first material's main texture.
 */
using UnityEngine;

public class IdentifyScript : MonoBehaviour
{
    private Texture texture;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        texture = GetComponent<MeshRenderer>().materials[0].mainTexture;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localEulerAngles = Vector3.zero;
        if (null != texture)
        {
            if (texture.width > texture.height)
            {
                // For a wider texture, X stays at 0.256 and Z shrinks by height/width. For
                // example, 512×256 gives Z = 0.001·256·(256/512) = 0.128, and a square texture
                // takes the else branch with both sides at 0.256.
                this.gameObject.transform.localScale = new Vector3(0.256f, 0.1f, 0.001f * texture.height * (256f / (texture.width * 1f)));
            }
            else
            {
                this.gameObject.transform.localScale = new Vector3(0.001f * texture.width * (256f / (texture.height * 1f)), 0.1f, 0.256f);
            }
        }

    }
}
