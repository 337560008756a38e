// Stand-in of Unity's Camera (UnityEngine): a pinhole (or orthographic) view onto a 1920x1080 screen, looking along its +z.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 1920f, ScreenHeight = 1080f;

        // Viewport rect (0..1 of the screen).
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public bool orthographic { get; set; }

        // Half the view height in world units.
        public float orthographicSize { get; set; } = 5f;

        // Vertical, in degrees.
        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        Rect PixelRect { get { Rect r = rect; return new Rect(r.x * ScreenWidth, r.y * ScreenHeight, r.width * ScreenWidth, r.height * ScreenHeight); } }

        // Half extents of the view at distance 1 (perspective) or in world units (orthographic).
        Vector2 HalfView
        {
            get
            {
                Rect p = PixelRect;
                float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
                return new Vector2(h * p.width / p.height, h);
            }
        }

        // x, y in pixels; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfView;
            float scale = orthographic ? 1f : v.z;
            Rect p = PixelRect;
            return new Vector3(
                p.x + (v.x / (scale * half.x) + 1f) * 0.5f * p.width,
                p.y + (v.y / (scale * half.y) + 1f) * 0.5f * p.height,
                v.z);
        }

        // From the near plane through the screen point (pixels).
        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect p = PixelRect;
            Vector2 half = HalfView;
            float nx = (position.x - p.x) / p.width * 2f - 1f;
            float ny = (position.y - p.y) / p.height * 2f - 1f;
            Quaternion r = transform.rotation;
            if (orthographic)
            {
                return new Ray(transform.position + r * new Vector3(nx * half.x, ny * half.y, nearClipPlane), r * Vector3.forward);
            }
            Vector3 dir = new Vector3(nx * half.x, ny * half.y, 1f);
            return new Ray(transform.position + r * (dir * nearClipPlane), r * dir);
        }
    }
}
