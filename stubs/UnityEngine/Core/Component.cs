// Stand-in of Unity's Component (UnityEngine): the GameObject it sits on, its transform, tag and the GetComponent family.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        // Called on each component made by Instantiate, after references were remapped; source is the original.
        protected internal virtual void OnInstantiated(Component source)
        {
        }

        // A fresh copy (MemberwiseClone) joins its new GameObject; scripts forget their run state.
        internal virtual void ResetForClone(GameObject owner)
        {
            go = owner;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + go.m_Name + "'.");
                return;
            }
            MonoBehaviour mb = this as MonoBehaviour;
            if ((object)mb != null)
            {
                mb.Deactivate();
                if (mb.awoken)
                {
                    mb.Send("OnDestroy");
                }
                Engine.StopCoroutines(mb, null);
            }
            go.components.Remove(this);
            destroyed = true;
        }
    }
}
