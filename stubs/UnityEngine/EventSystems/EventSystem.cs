// Stand-in of Unity's EventSystem (UnityEngine.EventSystems): `current`, the pointer-over test and pointer enter/exit on the Canvas's raycast targets.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        // The control last selected (Selectable.Select); InputField.isFocused reads it.
        internal GameObject selected;
        // The top target under the pointer and its parents, which got OnPointerEnter.
        private List<GameObject> hovered = new List<GameObject>();

        private void Awake()
        {
            current = this;
        }

        private void OnEnable()
        {
            current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return RaycastTop() != null;
        }

        // Each frame: exit for objects the pointer left, enter for those it reached (the target and its parents).
        private void Update()
        {
            var now = new List<GameObject>();
            var top = RaycastTop();
            for (var t = top == null ? null : top.transform; t != null; t = t.parent)
            {
                now.Add(t.gameObject);
            }
            var left = hovered.FindAll(go => !now.Contains(go));
            var reached = now.FindAll(go => !hovered.Contains(go));
            hovered = now;
            var data = new PointerEventData(this);
            foreach (var go in left)
            {
                if (go != null)
                {
                    foreach (var handler in go.GetComponents<IPointerExitHandler>())
                    {
                        if (Live(handler))
                        {
                            handler.OnPointerExit(data);
                        }
                    }
                }
            }
            foreach (var go in reached)
            {
                foreach (var handler in go.GetComponents<IPointerEnterHandler>())
                {
                    if (Live(handler))
                    {
                        handler.OnPointerEnter(data);
                    }
                }
            }
        }

        // Disabled scripts get no pointer events.
        private static bool Live(object handler)
        {
            var behaviour = handler as Behaviour;
            return ReferenceEquals(behaviour, null) || behaviour.isActiveAndEnabled;
        }

        // The last-drawn active, enabled raycast Graphic under a "Canvas" root that holds the mouse.
        private static GameObject RaycastTop()
        {
            GameObject top = null;
            foreach (var root in Engine.RootObjects())
            {
                if (root.name == "Canvas" && root.activeInHierarchy)
                {
                    Walk(root.transform, Input.mousePosition, ref top);
                }
            }
            return top;
        }

        private static void Walk(Transform t, Vector3 mouse, ref GameObject top)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            var graphic = t.GetComponent<Graphic>();
            if (graphic != null && graphic.enabled && graphic.raycastTarget && ScreenRect(graphic.rectTransform).Contains(mouse))
            {
                top = t.gameObject;
            }
            foreach (Transform child in t)
            {
                Walk(child, mouse, ref top);
            }
        }

        // World position plus the rect around the pivot, scaled by lossyScale (screen-space canvas: world = pixels).
        internal static Rect ScreenRect(RectTransform rt)
        {
            if (rt == null)
            {
                return new Rect();
            }
            var r = rt.rect;
            var p = rt.position;
            var s = rt.lossyScale;
            float x1 = p.x + r.xMin * s.x, x2 = p.x + r.xMax * s.x;
            float y1 = p.y + r.yMin * s.y, y2 = p.y + r.yMax * s.y;
            return new Rect(Mathf.Min(x1, x2), Mathf.Min(y1, y2), Mathf.Abs(x2 - x1), Mathf.Abs(y2 - y1));
        }
    }
}
