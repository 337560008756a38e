// Stand-in of Unity's AnimatorStateInfo (UnityEngine): the current state of a layer, matched by name.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string m_Name;

        internal AnimatorStateInfo(string name)
        {
            m_Name = name;
        }

        // Takes the state name or its full path in the base layer.
        public bool IsName(string name)
        {
            return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
        }
    }
}
