/*
 * Flood-fills a Texture2D's pixel array in place, either over the connected pixels that share the
 * start colour or over everything reachable without crossing a border colour. Both fills take a
 * seed from a queue and paint its row rightwards from the seed, then leftwards from the pixel
 * before it. Any matching pixel directly above or below a painted one is queued as a new seed.
 * Results are written back with SetPixels but not Apply, so the caller must upload them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class TextureExtension
{
    /// <summary>
    /// Coordinates are kept as shorts, so the int constructor truncates values of 32768 or more.
    /// </summary>
    public struct Point
    {
        public short x;
        public short y;

        public Point(short aX, short aY)
        {
            x = aX;
            y = aY;
        }

        public Point(int aX, int aY) : this((short)aX, (short)aY) { }
    }

    public static void FloodFillArea(this Texture2D aTex, int aX, int aY, Color aFillColor)
    {
        int w = aTex.width;
        int h = aTex.height;
        Color[] tex = aTex.GetPixels();
        // If the start pixel already has the fill colour, the first check breaks at once and
        // nothing is painted.
        Color baseColor = tex[aX + aY * w];

        Queue<Point> nodes = new Queue<Point>();
        nodes.Enqueue(new Point(aX, aY));

        while (nodes.Count > 0)
        {
            Point current = nodes.Dequeue();
            for (int i = current.x; i < w; i++)
            {
                // Pixels are row-major at index x + y * w, so adding w reaches row y + 1 and
                // subtracting w reaches row y - 1.
                Color c = tex[i + current.y * w];
                // A pixel that was already painted no longer matches baseColor, which ends the run
                // and keeps repeated queue entries from repainting it.
                if (c != baseColor || c == aFillColor)
                    break;
                tex[i + current.y * w] = aFillColor;
                if (current.y + 1 < h)
                {
                    c = tex[i + current.y * w + w];
                    if (c == baseColor && c != aFillColor)
                        nodes.Enqueue(new Point(i, current.y + 1));
                }
                if (current.y - 1 >= 0)
                {
                    c = tex[i + current.y * w - w];
                    if (c == baseColor && c != aFillColor)
                        nodes.Enqueue(new Point(i, current.y - 1));
                }
            }
            for (int i = current.x - 1; i >= 0; i--)
            {
                Color c = tex[i + current.y * w];
                if (c != baseColor || c == aFillColor)
                    break;
                tex[i + current.y * w] = aFillColor;
                if (current.y + 1 < h)
                {
                    c = tex[i + current.y * w + w];
                    if (c == baseColor && c != aFillColor)
                        nodes.Enqueue(new Point(i, current.y + 1));
                }
                if (current.y - 1 >= 0)
                {
                    c = tex[i + current.y * w - w];
                    if (c == baseColor && c != aFillColor)
                        nodes.Enqueue(new Point(i, current.y - 1));
                }
            }
        }

        aTex.SetPixels(tex);
    }

    public static void FloodFillBorder(this Texture2D aTex, int aX, int aY, Color aFillColor, Color aBorderColor)
    {
        int w = aTex.width;
        int h = aTex.height;
        Color[] tex = aTex.GetPixels();

        // Marks visited pixels, because the fill colour may equal a fillable colour, so colour
        // alone cannot tell painted pixels from unpainted ones.
        byte[] visited = new byte[tex.Length];

        if (tex[aX + aY * w] == aBorderColor)
            return;

        Queue<Point> nodes = new Queue<Point>();
        nodes.Enqueue(new Point(aX, aY));

        while (nodes.Count > 0)
        {
            Point current = nodes.Dequeue();
            for (int i = current.x; i < w; i++)
            {
                // Every colour except the border colour is filled (a start pixel of the border colour
                // returns above, painting nothing), and a region not closed off by that colour
                // spreads to the texture edges.
                if (visited[i + current.y * w] > 0 || tex[i + current.y * w] == aBorderColor)
                    break;
                tex[i + current.y * w] = aFillColor;
                visited[i + current.y * w] = 1;
                if (current.y + 1 < h && visited[i + current.y * w + w] == 0 && tex[i + current.y * w + w] != aBorderColor)
                    nodes.Enqueue(new Point(i, current.y + 1));
                if (current.y - 1 >= 0 && visited[i + current.y * w - w] == 0 && tex[i + current.y * w - w] != aBorderColor)
                    nodes.Enqueue(new Point(i, current.y - 1));
            }
            for (int i = current.x - 1; i >= 0; i--)
            {
                if (visited[i + current.y * w] > 0 || tex[i + current.y * w] == aBorderColor)
                    break;
                tex[i + current.y * w] = aFillColor;
                visited[i + current.y * w] = 1;
                if (current.y + 1 < h && visited[i + current.y * w + w] == 0 && tex[i + current.y * w + w] != aBorderColor)
                    nodes.Enqueue(new Point(i, current.y + 1));
                if (current.y - 1 >= 0 && visited[i + current.y * w - w] == 0 && tex[i + current.y * w - w] != aBorderColor)
                    nodes.Enqueue(new Point(i, current.y - 1));
            }
        }

        aTex.SetPixels(tex);
    }
}
