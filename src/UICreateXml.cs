/*
 * Keeps one project's XML in memory and saves it to disk after each change. CreateInstance
 * rebuilds the shared instance and reads the file whenever EditProjectUI.btn_pathorname differs
 * from the path it last loaded. ReadXml replaces the document, fills _identifyData from an
 * Identify element and returns one xmlData per Item element. UpdateXml and deleteXml edit that
 * same document, so ReadXml must have run first; CreateInstance does this. Fill, Parse and Format
 * turn attributes into public fields and back by reflection, using the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// The open project's XML (EditProjectUI.btn_pathorname): the recognition image and one Item per
/// saved UI entry, keyed by its Name. Each field is an attribute of the same name.
/// </summary>
public class UICreateXml
{
    public class IdentifyData
    {
        public string IdentifyTexture_name;
        // Relative to the project folder, e.g. "Texture\a.png".
        public string IdentifyTexture_path;
    }

    public class xmlData
    {
        public string PhotographToggle;
        public string CameraToggle;
        public string RestorationToggle;
        public string ButtonPath;
        public string Uuid;
        public int ChildCount;
        public string Name;
        public string ButtonName;
        public string Path;
        public string Parent;
        public bool PlayType;
        public Vector3 Position;
        public Vector3 Scale;
        public int SiblingIndex;
        public Vector2 Size;
        public string Type;
        public float VolumeValue;
    }

    static UICreateXml instance;

    public IdentifyData _identifyData = new IdentifyData();

    private string path;
    private XmlDocument doc;

    // The one instance, reloaded when another project has been opened.
    public static UICreateXml CreateInstance()
    {
        // A null path on both sides counts as equal, so the instance is kept.
        if (instance == null || instance.path != EditProjectUI.btn_pathorname)
        {
            instance = new UICreateXml();
            instance.path = EditProjectUI.btn_pathorname;
            instance.ReadXml();
        }
        return instance;
    }

    /// <summary>
    /// Reads the file again (a missing file is an empty project) and returns its entries.
    /// </summary>
    public List<xmlData> ReadXml()
    {
        doc = new XmlDocument();
        // A null path or a missing file gives a fresh document with a Project root, which is only
        // written at the first save.
        if (path != null && File.Exists(path))
        {
            doc.Load(path);
        }
        else
        {
            doc.AppendChild(doc.CreateElement("Project"));
        }
        // Only a direct child named Identify is read; without one, _identifyData keeps whatever an
        // earlier read put there.
        XmlElement identify = doc.DocumentElement["Identify"];
        if (identify != null)
        {
            Fill(identify, _identifyData);
        }
        List<xmlData> list = new List<xmlData>();
        // GetElementsByTagName also finds nested Item elements, in document order.
        foreach (XmlElement item in doc.DocumentElement.GetElementsByTagName("Item"))
        {
            xmlData data = new xmlData();
            Fill(item, data);
            list.Add(data);
        }
        return list;
    }

    /// <summary>
    /// Adds the entry, or replaces the one with the same Name. group (the panel it was saved from)
    /// is not kept; flag: every caller passes false.
    /// </summary>
    public void UpdateXml(string group, xmlData data, bool flag)
    {
        // Matches by the Name attribute; if several Items share a Name, only the first is
        // replaced.
        XmlElement item = Find(data.Name);
        if (item == null)
        {
            item = doc.CreateElement("Item");
            doc.DocumentElement.AppendChild(item);
        }
        // Clearing first drops attributes of fields that are now null, rather than leaving stale
        // values behind.
        item.RemoveAllAttributes();
        foreach (FieldInfo field in typeof(xmlData).GetFields())
        {
            object value = field.GetValue(data);
            // Only null strings are skipped; int, bool, float and vector fields are always
            // written.
            if (value != null)
            {
                item.SetAttribute(field.Name, Format(value));
            }
        }
        doc.Save(path);
    }

    public void deleteXml(string name)
    {
        XmlElement item = Find(name);
        if (item != null)
        {
            doc.DocumentElement.RemoveChild(item);
            doc.Save(path);
        }
    }

    XmlElement Find(string name)
    {
        foreach (XmlElement item in doc.DocumentElement.GetElementsByTagName("Item"))
        {
            // The comparison is ordinal and case-sensitive.
            if (item.GetAttribute("Name") == name)
            {
                return item;
            }
        }
        return null;
    }

    static void Fill(XmlElement element, object data)
    {
        foreach (FieldInfo field in data.GetType().GetFields())
        {
            if (element.HasAttribute(field.Name))
            {
                // Fields without an attribute keep their current value; malformed text makes Parse
                // throw and stops the read.
                field.SetValue(data, Parse(element.GetAttribute(field.Name), field.FieldType));
            }
        }
    }

    static string Format(object value)
    {
        CultureInfo c = CultureInfo.InvariantCulture;
        if (value is Vector3)
        {
            Vector3 v = (Vector3)value;
            // Example: Position (1.5, 0, -2) becomes "1.5,0,-2"; the invariant culture keeps '.'
            // as the decimal mark, so it cannot clash with the ',' separator.
            return string.Format(c, "{0},{1},{2}", v.x, v.y, v.z);
        }
        if (value is Vector2)
        {
            Vector2 v = (Vector2)value;
            return string.Format(c, "{0},{1}", v.x, v.y);
        }
        // Example: true becomes "True" and 0.25f becomes "0.25", which Convert.ChangeType reads
        // back the same way.
        return Convert.ToString(value, c);
    }

    static object Parse(string text, Type type)
    {
        CultureInfo c = CultureInfo.InvariantCulture;
        if (type == typeof(Vector3) || type == typeof(Vector2))
        {
            // A Vector2 reads the first two parts and ignores any more; a Vector3 with fewer than
            // three parts throws IndexOutOfRangeException.
            string[] p = text.Split(',');
            float x = float.Parse(p[0], c), y = float.Parse(p[1], c);
            if (type == typeof(Vector2))
            {
                return new Vector2(x, y);
            }
            return new Vector3(x, y, float.Parse(p[2], c));
        }
        // For string fields the text is returned as is; int, float and bool are parsed with the
        // invariant culture.
        return Convert.ChangeType(text, type, c);
    }
}
