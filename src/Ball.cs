/*
 * Shows or hides the broken-glass object to show a cracked screen.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public GameObject brokenGlass;

    public void brokeScreen()
    {
        brokenGlass.SetActive(true);
    }

    public void fixScreen()
    {
        brokenGlass.SetActive(false);
    }
}
