// Stand-in of Unity's Material (UnityEngine): plain data: a shader, named colour/float/texture properties, keywords, render queue.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Shader m_Shader;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        HashSet<string> keywords = new HashSet<string>();
        int m_RenderQueue = -1;

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = string.Empty;
        }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        // Instantiate(material): a copy with its own property values.
        protected internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy.CopyPropertiesFromMaterial(this);
            return copy;
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get
            {
                Texture t;
                return textures.TryGetValue("_MainTex", out t) ? t : null;
            }
            set { textures["_MainTex"] = value; }
        }

        // -1 means the shader's own queue (2000, opaque geometry).
        public int renderQueue
        {
            // Any shader counts as queue 2000 here; Unity reads the queue the shader declares,
            // such as 3000 for a transparent one.
            get { return m_RenderQueue >= 0 ? m_RenderQueue : 2000; }
            set { m_RenderQueue = value; }
        }

        object Default(string name)
        {
            object v;
            if (m_Shader != null && m_Shader.defaults.TryGetValue(name, out v)) return v;
            return null;
        }

        // Set on this material, or declared by its shader.
        public bool HasProperty(string name)
        {
            return colors.ContainsKey(name) || floats.ContainsKey(name) || textures.ContainsKey(name)
                || (m_Shader != null && m_Shader.defaults.ContainsKey(name));
        }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name)
        {
            Color c;
            if (colors.TryGetValue(name, out c)) return c;
            object d = Default(name);
            return d is Color ? (Color)d : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public float GetFloat(string name)
        {
            float f;
            if (floats.TryGetValue(name, out f)) return f;
            object d = Default(name);
            return d is float ? (float)d : 0f;
        }

        // Ints are kept as floats, as the shader sees them.
        public void SetInt(string name, int value) { SetFloat(name, value); }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }

        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }

        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }

        // Takes the other's property values, keywords and render queue; the shader stays.
        public void CopyPropertiesFromMaterial(Material mat)
        {
            colors = new Dictionary<string, Color>(mat.colors);
            floats = new Dictionary<string, float>(mat.floats);
            textures = new Dictionary<string, Texture>(mat.textures);
            keywords = new HashSet<string>(mat.keywords);
            m_RenderQueue = mat.m_RenderQueue;
        }
    }
}
