using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speech balloon over the pet: shows a line of text for a few seconds.
/// </summary>
public class DialogueBalloon : MonoBehaviour
{
    public static DialogueBalloon instance;

    public GameObject balloon;
    public float showTime = 3f;

    void Awake()
    {
        instance = this;
        balloon.SetActive(false);
    }

    public void ShowDialogue(string dialogue)
    {
        balloon.SetActive(true);
        balloon.GetComponentInChildren<Text>().text = dialogue;
        StopAllCoroutines();
        StartCoroutine(HideDialogue());
    }

    IEnumerator HideDialogue()
    {
        yield return new WaitForSeconds(showTime);
        balloon.SetActive(false);
    }
}
