using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// The open project's path list (need.json): for each object uuid or page name, the file it uses,
/// so saving and packing know which files belong to the project.
/// </summary>
public class NeedJson : CommonMethod.Singleton<NeedJson>
{
    // Records (or replaces) the path of key in the list file.
    public void SetPathList(string key, string path)
    {
        string file = EditProjectUI.btn_path + "need.json";
        Dictionary<string, string> list = File.Exists(file)
            ? JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();
        list[key] = path;
        File.WriteAllText(file, JsonMapper.ToJson(list));
    }
}
