/*
 * Fixed one-step grid offsets for the four straight and four diagonal directions, shared as static
 * read-only Vector2 values.
 */
using UnityEngine;


internal class CardinalDirection
{
    public static readonly Vector2 Up = new Vector2(0,1);
    public static readonly Vector2 Down = new Vector2(0,-1);
    public static readonly Vector2 Right = new Vector2(1,0);
    public static readonly Vector2 Left = new Vector2(-1,0);
    /// <summary>
    /// Diagonals are not normalized: (1,1) has a length of about 1.414, not 1.
    /// </summary>
    public static readonly Vector2 UpRight = new Vector2(1,1);
    public static readonly Vector2 UpLeft = new Vector2(-1, 1);
    public static readonly Vector2 DownRight = new Vector2(1, -1);
    public static readonly Vector2 DownLeft = new Vector2(-1, -1);

}
