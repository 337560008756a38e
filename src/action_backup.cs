using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rollback buffer of the gizmos: begin takes a snapshot of the target before a drag, add_action
/// commits it as a step, rollback_action (Escape) puts the last step's object back as it was.
/// </summary>
public static class action_backup
{
    /// <summary>
    /// One rollback step: an object and its local pose.
    /// </summary>
    public class op
    {
        public GameObject go;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
    }

    // Snapshot of the drag in progress.
    public static op tem_op;

    static List<op> actions = new List<op>();

    public static void go_init()
    {
        actions.Clear();
        tem_op = null;
    }

    public static op begin(GameObject go)
    {
        op o = new op();
        o.go = go;
        o.position = go.transform.localPosition;
        o.rotation = go.transform.localRotation;
        o.scale = go.transform.localScale;
        return o;
    }

    public static void add_action(GameObject go, op o)
    {
        // A release without a new press hands in no step.
        if (o == null || actions.Contains(o))
        {
            return;
        }
        actions.Add(o);
    }

    public static void rollback_action()
    {
        if (actions.Count == 0)
        {
            return;
        }
        op o = actions[actions.Count - 1];
        actions.RemoveAt(actions.Count - 1);
        if (o.go == null)
        {
            return;
        }
        o.go.transform.localPosition = o.position;
        o.go.transform.localRotation = o.rotation;
        o.go.transform.localScale = o.scale;
    }
}
