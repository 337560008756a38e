// Stand-in of Unity's Shader (UnityEngine): a named shader object; Find gives one object per name, with the properties it declares.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        // Declared properties and their defaults (Color, float, or null for a texture).
        internal readonly Dictionary<string, object> defaults = new Dictionary<string, object>();

        Shader(string shaderName)
        {
            name = shaderName;
            if (shaderName.StartsWith("Standard"))
            {
                defaults["_Color"] = new Color(1f, 1f, 1f, 1f);
                defaults["_MainTex"] = null;
                defaults["_Mode"] = 0f;
                defaults["_Glossiness"] = 0.5f;
                defaults["_EmissionColor"] = new Color(0f, 0f, 0f, 1f);
                defaults["_SrcBlend"] = 1f;
                defaults["_DstBlend"] = 0f;
                defaults["_ZWrite"] = 1f;
                // The specular setup has a specular colour in place of metallic.
                if (shaderName.StartsWith("Standard (Specular setup)"))
                    defaults["_SpecColor"] = new Color(0.2f, 0.2f, 0.2f, 1f);
                else
                    defaults["_Metallic"] = 0f;
            }
        }

        // Every name is found; the same name gives the same object.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            if (!found.TryGetValue(name, out s) || s == null)
            {
                s = new Shader(name);
                found[name] = s;
            }
            return s;
        }
    }
}
