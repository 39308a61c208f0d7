using UnityEngine;

/// <summary>
/// Scales a sprite so it fills the whole orthographic camera view, stretching each axis on its own,
/// so the aspect ratio is not kept.
/// </summary>
public class StretchImage : MonoBehaviour
{
    float width;
    float height;

    // Start is called before the first frame update
    void Start()
    {
        // Bounds are read at the current scale, so scale is reset first and a sprite already
        // scaled in the scene is measured at its own size.
        transform.localScale = new Vector3(1, 1, 1);
        width = GetComponent<SpriteRenderer>().bounds.size.x;
        height = GetComponent<SpriteRenderer>().bounds.size.y;

        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        // Example: orthographic size 5 on a 1080x1920 portrait screen gives 10 world units high
        // and 10 / 1920 * 1080 = 5.625 wide.
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        Vector3 scale = transform.localScale;
        scale.x = worldScreenWidth / width;
        transform.localScale = scale;

        scale.y = worldScreenHeight / height;
        transform.localScale = scale;

    }
}
