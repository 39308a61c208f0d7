// Stand-in for Unity's UI widgets (UnityEngine.UI: Graphic, Text, Image, Button, Toggle, Slider, HorizontalLayoutGroup): they hold values; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        CanvasRenderer cr = new CanvasRenderer();
        float fadeFrom, fadeTo, fadeTime, fadeLeft;
        bool fadeUnscaled;

        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public CanvasRenderer canvasRenderer { get { return cr; } }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeLeft = 0;
            if (duration <= 0) { cr.SetAlpha(alpha); return; }
            fadeFrom = cr.GetAlpha(); fadeTo = alpha; fadeTime = fadeLeft = duration; fadeUnscaled = ignoreTimeScale;
        }

        internal override void EngineUpdate()
        {
            if (fadeLeft <= 0) return;
            fadeLeft -= fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            cr.SetAlpha(Mathf.Lerp(fadeTo, fadeFrom, Mathf.Max(0, fadeLeft) / fadeTime));
        }

        internal override void EngineClone(Component source)
        {
            cr = new CanvasRenderer();
            cr.SetAlpha(((Graphic)source).cr.GetAlpha());
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        Sprite overrideS;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return overrideS != null ? overrideS : sprite; } set { overrideS = value; } }
        public float fillAmount { get; set; } = 1f;
        public bool preserveAspect { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; } = true;
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float v;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get { return v; }
            set
            {
                // The lower bound is always 0 here; Unity clamps between minValue and maxValue.
                float n = Mathf.Clamp(value, 0, maxValue);
                if (n == v) return;
                v = n;
                onValueChanged.Invoke(n);
            }
        }
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }
}
