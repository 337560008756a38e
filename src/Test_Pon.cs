using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Multi-select: while a gizmo drags the selected target, the other selected objects hang under
/// it so they turn and scale with it, then go back to their own parents.
/// </summary>
public class Test_Pon : MonoBehaviour
{
    public static Test_Pon Instance;

    // null while nothing is multi-selected
    public SelectObjects mSelectObjects;

    public class SelectObjects
    {
        public GameObject target;
        public List<GameObject> objs = new List<GameObject>();
        Dictionary<GameObject, Transform> parents = new Dictionary<GameObject, Transform>();

        public SelectObjects(GameObject target, params GameObject[] others)
        {
            this.target = target;
            objs.AddRange(others);
        }

        public void ChangeParent()
        {
            foreach (GameObject go in objs)
            {
                if (go == null || go == target || parents.ContainsKey(go)) continue;
                parents.Add(go, go.transform.parent);
                go.transform.SetParent(target.transform, true);
            }
        }

        public void ResetParent()
        {
            foreach (KeyValuePair<GameObject, Transform> p in parents)
            {
                if (p.Key != null) p.Key.transform.SetParent(p.Value, true);
            }
            parents.Clear();
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
