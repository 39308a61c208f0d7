/*
 * Turns pointer input into painting. Each frame the pointer is mapped to a Painter pixel, and a
 * press on the picture acts by the controller's mode. While a brush stroke lasts, each frame
 * paints a segment from the previous pixel to the current one. Release ends the stroke and clears
 * the UI flag.
 */
using UnityEngine;

public class ColoringBookInputManager : MonoBehaviour
{
    public static event System.Action OnPressedBrush;

    Painter painter;
    bool clickedUI;
    bool stroke;
    Vector2 last;

    void Start()
    {
        painter = GameObject.FindGameObjectWithTag("Painter").GetComponent<Painter>();
    }

    // A UI control under the finger sets this, so the press does not paint; it clears on release.
    public void SetClickedUI(bool clicked)
    {
        clickedUI = clicked;
    }

    void Update()
    {
        Vector2 pixel = painter.ToPixel(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // The press branch is checked first, so the frame of a new press never draws a segment
        // from an old last pixel.
        if (Input.GetMouseButtonDown(0) && !clickedUI && painter.Contains(pixel))
        {
            Press(pixel);
        }
        else if (stroke && Input.GetMouseButton(0))
        {
            painter.Brush(last, pixel);
            last = pixel;
        }
        if (Input.GetMouseButtonUp(0))
        {
            stroke = false;
            clickedUI = false;
        }
    }

    void Press(Vector2 pixel)
    {
        ColoringBookGameController game = ColoringBookGameController.instance;
        if (game.eyedropper)
        {
            painter.PickColor(pixel);
            // Toggling the eyedropper after picking turns the mode off, so one press picks one
            // colour.
            game.OnButton_Eyedropper();
        }
        else if (game.brush)
        {
            if (OnPressedBrush != null)
            {
                OnPressedBrush();
            }
            painter.Brush(pixel, pixel);
            stroke = true;
            last = pixel;
        }
        else
        {
            painter.Fill(pixel);
        }
    }
}
