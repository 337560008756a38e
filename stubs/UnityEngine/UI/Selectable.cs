// Stand-in of Unity's Selectable (UnityEngine.UI): base of the controls; interactable and selection.
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // Makes this the event system's selected control (no event system, no selection).
        public virtual void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.selected = gameObject;
            }
        }

        // A clone's scene-wired handlers that pointed into the copied hierarchy follow the copies.
        protected internal override void OnInstantiated(Component source)
        {
            base.OnInstantiated(source);
            foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                var ev = field.GetValue(this) as UnityEventBase;
                if (ev != null)
                {
                    ev.RetargetPersistent(source, this);
                }
            }
        }

        // Active, enabled and interactable: what a pointer needs to operate the control.
        internal bool IsUsable()
        {
            return m_Interactable && enabled && gameObject.activeInHierarchy;
        }
    }
}
