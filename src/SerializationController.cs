using System.IO;
using LitJson;

namespace SerializeAndDeseialize
{
    /// <summary>
    /// Writes an object to a file as JSON and reads it back.
    /// </summary>
    public static class SerializationController
    {
        public static void SerializeSceneConfig<T>(string path, T obj)
        {
            File.WriteAllText(path, JsonMapper.ToJson(obj));
        }

        public static void DeseializeSceneConfig<T>(string path, ref T target)
        {
            target = JsonMapper.ToObject<T>(File.ReadAllText(path));
        }
    }
}
