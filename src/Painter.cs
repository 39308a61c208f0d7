/*
 * Colors the picture chosen in Persistent.selectedImage: Start builds an editable texture from it,
 * and the other methods work in that texture's pixel coordinates. A world point goes through
 * ToPixel, and Contains then tells whether it lies on the picture. Fill, PickColor and Brush take
 * such pixel points, and Fill and PickColor index the texture by their floors. color is the one
 * shared paint: PickColor sets it from the picture, and Fill and Brush lay it down. Each painting
 * call ends with Apply so the sprite shows the change.
 */
using UnityEngine;

public class Painter : MonoBehaviour
{
    public float startBrushSize = 20f;
    public Color color = Color.red;

    public Texture2D texture { get; private set; }

    float brushSize;

    // Paints on a copy of the picture: the picture is drawn with its bottom-left at this object's
    // position, one texture pixel per unit of local scale.
    void Start()
    {
        brushSize = startBrushSize;
        Texture2D source = Resources.Load<Texture2D>(Persistent.IMAGEPREFIX + Persistent.selectedImage + Persistent.WHITESUFFIX);
        texture = new Texture2D(source.width, source.height, TextureFormat.ARGB32, false);
        texture.SetPixels(source.GetPixels());
        texture.Apply();
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero, 1);
    }

    public Vector2 ToPixel(Vector3 world)
    {
        return new Vector2((world.x - transform.position.x) / transform.localScale.x, (world.y - transform.position.y) / transform.localScale.y);
    }

    public bool Contains(Vector2 pixel)
    {
        return pixel.x >= 0 && pixel.y >= 0 && pixel.x < texture.width && pixel.y < texture.height;
    }

    public void SetBrushSize(float size)
    {
        brushSize = size;
    }

    public void Fill(Vector2 pixel)
    {
        texture.FloodFillArea(Mathf.FloorToInt(pixel.x), Mathf.FloorToInt(pixel.y), color);
        texture.Apply();
    }

    public void PickColor(Vector2 pixel)
    {
        color = texture.GetPixel(Mathf.FloorToInt(pixel.x), Mathf.FloorToInt(pixel.y));
    }

    // Paints discs of the brush size along the stroke from one pixel point to the next.
    public void Brush(Vector2 from, Vector2 to)
    {
        Color[] pixels = texture.GetPixels();
        // The 0.5 floor keeps a tiny brush painting its centre pixel and keeps the step division
        // below above zero.
        float r = Mathf.Max(brushSize / 2f, 0.5f);
        // Stamps are about one radius apart, so the discs overlap; for example, size 20 (r 10)
        // from (0,0) to (30,0) gives 3 steps and stamps at x 0, 10, 20 and 30.
        int steps = Mathf.Max(1, Mathf.FloorToInt(Mathf.Max(Mathf.Abs(to.x - from.x), Mathf.Abs(to.y - from.y)) / r));
        for (int s = 0; s <= steps; s++)
        {
            float cx = from.x + (to.x - from.x) * s / steps;
            float cy = from.y + (to.y - from.y) * s / steps;
            for (int y = Mathf.Max(0, Mathf.FloorToInt(cy - r)); y <= Mathf.Min(texture.height - 1, Mathf.FloorToInt(cy + r)); y++)
            {
                for (int x = Mathf.Max(0, Mathf.FloorToInt(cx - r)); x <= Mathf.Min(texture.width - 1, Mathf.FloorToInt(cx + r)); x++)
                {
                    // Distances are measured to pixel centres, hence the 0.5.
                    float dx = x + 0.5f - cx;
                    float dy = y + 0.5f - cy;
                    if (dx * dx + dy * dy <= r * r)
                    {
                        // GetPixels returns the pixels row by row from the bottom, so x + y *
                        // width indexes that array.
                        pixels[x + y * texture.width] = color;
                    }
                }
            }
        }
        texture.SetPixels(pixels);
        texture.Apply();
    }
}
