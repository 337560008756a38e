using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The colour palette of the colour window: its swatch and its hex field show the colour being
/// edited.
/// </summary>
public class Palette : MonoBehaviour
{
    public static Palette Instatance;

    private Image image;
    private InputField input;

    void Awake()
    {
        Instatance = this;
        image = transform.Find("Image").GetComponent<Image>();
        input = transform.Find("InputField").GetComponent<InputField>();
    }

    // Shows c in the swatch, and as RRGGBBAA in the field.
    public void update_image_input(Color c)
    {
        image.color = c;
        input.text = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", (int)(c.r * 255), (int)(c.g * 255),
            (int)(c.b * 255), (int)(c.a * 255));
    }
}
