/*
 * Keeps the coloring book's tool mode: brush, eyedropper, or neither, which the input manager
 * treats as fill. The brush and eyedropper buttons each switch the other off first, so at most one
 * is on, and each real change fires the matching static enter or exit event. A colour button sets
 * the Painter's colour and ends eyedropper mode.
 */
using UnityEngine;

public class ColoringBookGameController : MonoBehaviour
{
    public static ColoringBookGameController instance;

    public static event System.Action EyedropperEnter;
    public static event System.Action EyedropperExit;
    public static event System.Action BrushEnter;
    public static event System.Action BrushExit;

    public Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta, Color.black, Color.white };
    public bool brush;
    public bool eyedropper;

    Painter painter;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        painter = GameObject.FindGameObjectWithTag("Painter").GetComponent<Painter>();
    }

    public void OnButton_Brush()
    {
        SetEyedropper(false);
        SetBrush(!brush);
    }

    public void OnButton_Eyedropper()
    {
        SetBrush(false);
        SetEyedropper(!eyedropper);
    }

    /// <summary>
    /// The index must lie within colors, 0 to 7 with the default eight.
    /// </summary>
    public void OnButton_Color(int index)
    {
        painter.color = colors[index];
        SetEyedropper(false);
    }

    public void OnButton_Exit()
    {
        ColoringBookAudioManager.instance.PlaySound(ColoringBookAudioManager.instance.hint);
        MyUtils.ChangeScene(Persistent.SELECT_SCENE_NAME);
    }

    void SetBrush(bool on)
    {
        // An unchanged value returns early, so events fire only on real changes. For example,
        // OnButton_Brush with the brush off fires EyedropperExit only if the eyedropper was on,
        // then fires BrushEnter.
        if (brush == on)
        {
            return;
        }
        brush = on;
        (on ? BrushEnter : BrushExit)?.Invoke();
    }

    void SetEyedropper(bool on)
    {
        if (eyedropper == on)
        {
            return;
        }
        eyedropper = on;
        (on ? EyedropperEnter : EyedropperExit)?.Invoke();
    }
}
