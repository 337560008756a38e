// Stand-in of Unity's Sprite (UnityEngine): a rectangle of a texture with a pivot.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            // Unity's pivot is in pixels of the rect; the argument is normalised.
            s.pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y);
            return s;
        }
    }
}
