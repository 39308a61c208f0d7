/*
 * In the bathroom scene, registers each child soap animator with BathRoom and hides its sprite for
 * half a second; in any other scene it destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Soap : MonoBehaviour
{

    public Animator[] mySoap;

    bool firstStart;
    void OnEnable()
    {
        // firstStart is set only after a first delay ends, so re-enabling later reruns Start and
        // adds the animators to BathRoom's list again.
        if (firstStart)
        {
            Start();
        }
    }

    void Start()
    {
        if (SceneManager.GetActiveScene().name == Constants.BATHROOM)
        {
            mySoap = transform.GetComponentsInChildren<Animator>();
            foreach (Animator soap in mySoap)
            {
                BathRoom.instance.mySoap.Add(soap);
                StartCoroutine(wait(soap.gameObject));
            }
        }
        else
        {
            Destroy(gameObject);
        }

    }

    IEnumerator wait(GameObject soapObject)
    {
        soapObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(.5f);
        soapObject.GetComponent<SpriteRenderer>().enabled = true;

        firstStart = true;
    }
}
