/*
 * Record of one edited object: its type, image bytes and links, and text with font settings. It
 * also holds the colour as four bytes, with alpha defaulting to 255, plus position and size.
 * ColorWindow fills the colour bytes.
 */
using UnityEngine;

/// <summary>
/// 供打包的对象
/// </summary>
public class DataModel
{
    public EditObjType type;
    public byte[] imageByte;
    public string imageUrl = string.Empty;
    public string videoUrl = string.Empty;
    public string text = string.Empty;      //文本对应的文字

    public double fontSize;
    public FontStyle fontStyle;
    public TextAnchor textAnchor;
    public string fontType = string.Empty;
    public byte color_r;
    public byte color_g;
    public byte color_b;
    public byte color_a = 255;

    public double pos_x;
    public double pos_y;
    public double width;
    public double height;
}
