using System.Collections;
using UnityEngine;

/// <summary>
/// Living-room gift: pulses its scale every few seconds. LivingRoom calls Start again when the
/// gift comes back.
/// </summary>
public class GiftAnimation : MonoBehaviour
{
    public float interval = 3f;

    Vector3 baseScale;
    bool hasBaseScale;

    public void Start()
    {
        if (!hasBaseScale)
        {
            baseScale = transform.localScale;
            hasBaseScale = true;
        }
        StopAllCoroutines();
        transform.localScale = baseScale;
        if (gameObject.activeInHierarchy)
            StartCoroutine(Idle());
    }

    public void RestartAll()
    {
        Start();
    }

    IEnumerator Idle()
    {
        while (true)
        {
            yield return new WaitForSeconds(interval);
            iTween.ScaleTo(gameObject, baseScale * 1.1f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(gameObject, baseScale, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
