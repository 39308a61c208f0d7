// Stand-in for Unity's rendering types (Bounds, Sprite, Material, Renderer, SpriteRenderer, SkinnedMeshRenderer, Canvas, GUIText...): values kept, nothing drawn.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 size { get; set; }
        /// <summary>
        /// Only the size is kept; the center is dropped, whereas Unity's Bounds also stores and
        /// reports center, min and max.
        /// </summary>
        public Bounds(Vector3 center, Vector3 size) { this.size = size; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

        protected internal Sprite()
        {
            rect = new Rect(0, 0, 100, 100);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        protected internal Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        Material[] mats;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material[] materials { get { return mats ??= new[] { new Material { name = "Material" } }; } set { mats = value; } }
        /// <summary>
        /// A plain Renderer reports zero size at its position, not the bounds of what it draws as
        /// in Unity.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal override void EngineClone(Component source)
        {
            Material[] m = ((Renderer)source).mats;
            if (m == null) { mats = null; return; }
            mats = new Material[m.Length];
            for (int i = 0; i < m.Length; i++) mats[i] = m[i] == null ? null : new Material(m[i]);
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = transform.lossyScale, z = sprite.bounds.size;
                return new Bounds(transform.position, new Vector3(z.x * Mathf.Abs(s.x), z.y * Mathf.Abs(s.y), 0));
            }
        }
    }

    public class RectOffset
    {
        public int bottom { get; set; }
    }

    public class CanvasRenderer
    {
        float alpha = 1f;
        public void SetAlpha(float alpha) { this.alpha = alpha; }
        public float GetAlpha() { return alpha; }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }
}
