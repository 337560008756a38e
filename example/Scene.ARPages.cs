/*
 * Builds the AR page and its editor panels. Three typed Image elements go under Canvas/ARUI. The
 * link, text, text-and-texture, edit-container and layout panels follow, and in each the child
 * controls are created before the panel's own component is added on the parent. PageElement,
 * PageField and PageDropdown wrap the repeated Add, Rect, Text and Make steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The AR page (Canvas/ARUI) with a link button, a text button and a content page, the
/// link, text, content page and layout panels, and the page editor's container.
/// </summary>
public static partial class Scene
{
    static void Build_05_ARPages()
    {
        Add<ARUI>("Canvas/ARUI");
        // The two buttons share the x position -600 and size 160×60, one 100 units above the
        // other.
        PageElement("Canvas/ARUI/LinkButton", "link", -600, 300, 160, 60);
        PageElement("Canvas/ARUI/TextButton", "text", -600, 200, 160, 60);
        PageElement("Canvas/ARUI/page1.json", "Contenttext", 300, 0, 480, 640);
        Add<ARCompileUI.ARCompileUI>("Canvas/ARCompileUI");

        Add<Button>("Canvas/LinkUI/OpenButton");
        Add<Button>("Canvas/LinkUI/AddButtonTexturePathButton");
        PageDropdown("Canvas/LinkUI/ActionDropdown", "None", "Link", "Text");
        PageField("Canvas/LinkUI/LinkInputField");
        PageField("Canvas/LinkUI/ButtonTextureInputField");
        Add<LinkUI>("Canvas/LinkUI");

        Add<Button>("Canvas/TextUI/AddButtonTextButton");
        Add<Button>("Canvas/TextUI/AddButtonTexturePathButton");
        PageField("Canvas/TextUI/TextInputField");
        PageField("Canvas/TextUI/ButtonTextureInputField");
        PageDropdown("Canvas/TextUI/ActionDropdown", "None", "Link", "Text");
        Add<TextUI>("Canvas/TextUI");

        string page = "Canvas/TextAndTextureUI/";
        Text(page + "VolumeText", "100%");
        // Each of these eight names becomes a plain Button under the text-and-texture panel.
        foreach (string name in new[] { "AddBackPathButton", "InsertionButton", "InsertionTextButton", "ColorButton",
                                        "BoldButton", "ItalicButton", "UnderlineButton", "DeleteButton" })
        {
            Add<Button>(page + name);
        }
        PageDropdown(page + "FontDropdown", "Arial");
        PageDropdown(page + "FontSizeDropdown", "14", "18", "24", "36");
        Add<Slider>(page + "VolumeSlider");
        PageField(page + "BackPathInputField");
        // Find("Text") locates the child that PageField has just created, so only that field's
        // content text is set to size 14.
        PageField(page + "ContentInputField").transform.Find("Text").GetComponent<Text>().fontSize = 14;
        Add<Image>(page + "Image");
        Add<TextAndTextureUI>("Canvas/TextAndTextureUI");

        // The open page's editing area, 240×400.
        Rect("Canvas/TextEditManager/Container", 0, 0, 240, 400);
        Add<TextEditManager>("Canvas/TextEditManager");

        foreach (string name in new[] { "UpButton", "DownButton", "LeftButton", "RightButton" })
        {
            Add<Button>("Canvas/LayoutUI/" + name);
        }
        Add<LayoutUI>("Canvas/LayoutUI");
    }

    // An element of the AR page: an Image marked with its kind.
    static void PageElement(string path, string type, float x, float y, float w, float h)
    {
        Add<Image>(path);
        Rect(path, x, y, w, h);
        // The kind string is stored under the key "type" on the element's object. For example, the
        // link button gets "link".
        StartScript.insert_value(Make(path), "type", type);
    }

    // An InputField with Unity's default Placeholder ("Enter text...") and Text children.
    static InputField PageField(string path)
    {
        // Both children exist before the InputField is added on their parent.
        Text(path + "/Placeholder", "Enter text...");
        Text(path + "/Text", "");
        return Add<InputField>(path);
    }

    static void PageDropdown(string path, params string[] options)
    {
        // Options keep the given order, so index 0 is the first string, such as "None" in the
        // action drop-downs.
        Add<Dropdown>(path).AddOptions(new List<string>(options));
    }
}
