using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colors a percentage label from red at 0% through the hue range to green at 100%.
/// </summary>
public class TextColor : MonoBehaviour
{
    Text textObject;
    string _text;
    float value;

    // Start is called before the first frame update
    void Start()
    {
        textObject = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        _text = textObject.text;
        _text = _text.Replace("%", string.Empty);

        // The text must be a plain number once the percent sign is removed; anything else makes
        // float.Parse throw every frame.
        value = float.Parse(_text);
        // Example: "75%" gives 0.75, three quarters of the way from red to green.
        value = value / 100f;

        GetComponent<Text>().color = HSBColor.ToColor(HSBColor.Lerp(HSBColor.FromColor(Color.red), HSBColor.FromColor(Color.green), value));
    }


}
