// Stand-in of Unity's Physics and RaycastHit (UnityEngine): rays against the boxes of active, enabled colliders.
namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // Nearest hit among colliders on layers in the mask; a collider holding the origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled)
                    {
                        continue;
                    }
                    Transform t = go.transform;
                    Vector3 o = t.worldToLocalMatrix.MultiplyPoint3x4(ray.origin);
                    Vector3 d = t.worldToLocalMatrix.MultiplyVector(ray.direction);
                    // Colliders are tested as their local boxes, unlike Unity, which tests each
                    // collider's own shape.
                    Bounds b = c.LocalBounds;
                    float along;
                    if (d.sqrMagnitude < 1e-20f || b.Contains(o) || !b.IntersectRay(new Ray(o, d), out along))
                    {
                        continue;
                    }
                    Vector3 point = t.localToWorldMatrix.MultiplyPoint3x4(o + d.normalized * along);
                    float distance = Vector3.Distance(ray.origin, point);
                    if (distance <= maxDistance && distance < best)
                    {
                        best = distance;
                        hitInfo = new RaycastHit(c);
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>
    /// Holds only the collider, unlike Unity's, which also gives point, normal, distance and
    /// transform.
    /// </summary>
    public struct RaycastHit
    {
        Collider m_Collider;

        internal RaycastHit(Collider collider)
        {
            m_Collider = collider;
        }

        public Collider collider { get { return m_Collider; } }
    }
}
