using System.IO;
using CommonMethod;
using UnityEngine;

/// <summary>
/// The project editor: where projects live, which one is open, the server address and the mode.
/// </summary>
public class EditProjectUI : MonoBehaviour
{
    public static EditProjectUI Instance;

    // Folder of projects (StreamingAssets, where templates are downloaded), ends in "/".
    public static string filePath;
    // The open project's folder, ends in "/", and its XML file.
    public static string btn_path;
    public static string btn_pathorname;
    // Base address of the store server, from the game table.
    public static string url_ip;
    public static bool is_mr;
    public static bool is_ar;

    void Awake()
    {
        Instance = GetComponent<EditProjectUI>();
        filePath = Application.streamingAssetsPath + "/";
        url_ip = GetTable.GetGame("url_root");
    }

    /// <summary>
    /// Reads the open project's XML (btn_pathorname) and hands each entry to the panel of its Type;
    /// a vacancy (blank project) has none to read.
    /// </summary>
    public void OpenXml(bool isVacancy)
    {
        if (isVacancy)
        {
            return;
        }
        foreach (UICreateXml.xmlData data in UICreateXml.CreateInstance().ReadXml())
        {
            if (data.Type == "link")
            {
                LinkUI.Instance.SetOBJ(ARCompileUI.ARCompileUI.Instance.GetObj(data));
                LinkUI.Instance.GetData(data);
            }
            else if (data.Type == "text")
            {
                TextUI.Instance.SetOBJ(ARCompileUI.ARCompileUI.Instance.GetObj(data));
                TextUI.Instance.GetData(data);
            }
            else if (data.Type == "Contenttext")
            {
                TextAndTextureUI.Instance.SetOBJ(ARCompileUI.ARCompileUI.Instance.GetObj(data));
                TextAndTextureUI.Instance.GetData(data);
            }
        }
    }

    /// <summary>
    /// Opens the project folder filePath/projectName as the current project. A template project
    /// (VersionCompatibility.mProjectType "TemplateProject") is first unpacked from the zip the
    /// store downloaded into that folder.
    /// </summary>
    public void OnClickVacancy(string projectName, bool isVacancy)
    {
        btn_path = filePath + projectName + "/";
        btn_pathorname = btn_path + projectName + ".xml";
        if (Singleton<VersionCompatibility>.Instance.mProjectType == "TemplateProject" && File.Exists(btn_path + projectName + ".zip"))
        {
            new UnZipClass().UnZipDirectory(btn_path + projectName + ".zip", filePath, 0, null);
        }
        OpenXml(isVacancy);
    }
}
