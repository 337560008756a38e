using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Undo list of the editor: each gizmo drag pushes the object, what changed and its value before
/// the change, as text.
/// </summary>
public class opBack : MonoBehaviour
{
    public static opBack instance;

    public class entry
    {
        public GameObject obj;
        public string type;
        public string value;
    }

    public List<entry> entries = new List<entry>();

    void Awake()
    {
        instance = this;
    }

    public void push(GameObject obj, string type, string value)
    {
        entry e = new entry();
        e.obj = obj;
        e.type = type;
        e.value = value;
        entries.Add(e);
    }
}
