// Stand-in of Unity's Renderer (UnityEngine): enabled flag and material slots; material(s) are this renderer's own instances.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] slots = new Material[0];
        // Materials this renderer made (or was given through material/materials): not copied again.
        HashSet<Material> owned = new HashSet<Material>(ReferenceEqualityComparer.Instance);

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return slots.Length > 0 ? slots[0] : null; }
            set
            {
                if (slots.Length == 0) slots = new Material[1];
                slots[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // First read copies the shared material into an instance of this renderer's own, kept afterwards.
        public Material material
        {
            get
            {
                if (slots.Length == 0)
                {
                    Material m = new Material(Shader.Find("Standard"));
                    m.name = "Default-Material";
                    slots = new Material[] { m };
                }
                Own(0);
                return slots[0];
            }
            set
            {
                sharedMaterial = value;
                if (value != null) owned.Add(value);
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < slots.Length; i++) Own(i);
                return (Material[])slots.Clone();
            }
            set
            {
                sharedMaterials = value;
                foreach (Material m in slots)
                    if (m != null) owned.Add(m);
            }
        }

        void Own(int i)
        {
            Material m = slots[i];
            if (m == null || owned.Contains(m)) return;
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            slots[i] = copy;
            owned.Add(copy);
        }

        // A clone shares the source's current materials and makes its own instances on first read.
        protected internal override void OnInstantiated(Component source)
        {
            base.OnInstantiated(source);
            slots = (Material[])((Renderer)source).slots.Clone();
            owned = new HashSet<Material>(ReferenceEqualityComparer.Instance);
        }
    }
}
