// Stand-in for Unity's rendering types (Bounds, Sprite, Material, Renderer, SpriteRenderer, SkinnedMeshRenderer, Canvas, GUIText...): values kept, nothing drawn.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Rect textureRect { get { return rect; } }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

        protected internal Sprite()
        {
            texture = new Texture2D(100, 100);
            rect = new Rect(0, 0, 100, 100);
            pivot = new Vector2(50, 50);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        protected internal Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
    }

    public class Renderer : Component
    {
        Material[] mats;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool isVisible { get { return enabled; } }
        public Material[] materials { get { return mats ??= new[] { new Material { name = "Material" } }; } set { mats = value; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal override void EngineClone(Component source)
        {
            Material[] m = ((Renderer)source).mats;
            if (m == null) { mats = null; return; }
            mats = new Material[m.Length];
            for (int i = 0; i < m.Length; i++) mats[i] = m[i] == null ? null : new Material(m[i]);
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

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
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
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
        public string sortingLayerName { get; set; } = "Default";
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}
