// Stand-in of Unity's Behaviour (UnityEngine): a component that can be enabled; scripts get OnEnable/OnDisable.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if ((object)mb != null && go != null && !destroyed)
                {
                    if (value)
                    {
                        if (mb.awoken && go.activeInHierarchy && go.Live && !Engine.loading)
                        {
                            mb.Activate();
                        }
                    }
                    else
                    {
                        mb.Deactivate();
                    }
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
    }
}
