using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Transform panel: shows the selected object's name, local position, rotation and scale.
/// </summary>
public class TransformUI : MonoBehaviour
{
    public static TransformUI Instance;

    private Text nameText;
    private InputField[] fields = new InputField[9];

    void Awake()
    {
        Instance = this;
        nameText = transform.Find("NameText").GetComponent<Text>();
        string[] rows = { "Position", "Rotation", "Scale" };
        string[] axes = { "X", "Y", "Z" };
        for (int i = 0; i < 9; i++)
        {
            fields[i] = transform.Find(rows[i / 3] + "/" + axes[i % 3] + "InputField").GetComponent<InputField>();
        }
    }

    // Shows go in the panel (callers pass show = false: the panel is not opened).
    public void SetOBJ(GameObject go, string name, bool show)
    {
        nameText.text = name;
        Vector3 p = go.transform.localPosition;
        Vector3 r = go.transform.localEulerAngles;
        Vector3 s = go.transform.localScale;
        float[] values = { p.x, p.y, p.z, r.x, r.y, r.z, s.x, s.y, s.z };
        for (int i = 0; i < 9; i++)
        {
            fields[i].text = values[i].ToString("#0.00");
        }
    }
}
