// Stand-in of Unity's Debug (UnityEngine): log lines go to Engine.Log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(Text(message));
        }

        /// <summary>
        /// Unity marks levels by log type; this stub prefixes text.
        /// </summary>
        public static void LogWarning(object message)
        {
            Engine.Log("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Engine.Log("Error: " + Text(message));
        }

        static string Text(object message)
        {
            return message == null ? "Null" : System.Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
