// Stand-in of Unity's Bounds (UnityEngine): an axis-aligned box (center, size) with ray and point tests.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a box as center and half-extents and derives size, min and max from them; it has only
    /// point containment and a ray test, a subset of Unity's Bounds.
    /// </summary>
    public struct Bounds
    {
        Vector3 m_Center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
        public Vector3 min { get { return m_Center - m_Extents; } }
        public Vector3 max { get { return m_Center + m_Extents; } }

        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y
                && point.z >= lo.z && point.z <= hi.z;
        }

        // Slab test; distance along the ray to the entry point (0 when the origin is inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            distance = 0f;
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                double oi = i == 0 ? o.x : (i == 1 ? o.y : o.z);
                double di = i == 0 ? d.x : (i == 1 ? d.y : d.z);
                double li = i == 0 ? lo.x : (i == 1 ? lo.y : lo.z);
                double hi2 = i == 0 ? hi.x : (i == 1 ? hi.y : hi.z);
                if (Math.Abs(di) < 1e-12)
                {
                    if (oi < li || oi > hi2) return false;
                    continue;
                }
                double t1 = (li - oi) / di, t2 = (hi2 - oi) / di;
                if (t1 > t2) { double t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmax < 0.0) return false;
            distance = (float)Math.Max(tmin, 0.0);
            return true;
        }
    }
}
