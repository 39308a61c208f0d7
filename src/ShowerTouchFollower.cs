/*
 * Lets the player drag the shower head to rinse soap off the pet. Pressing starts the water and
 * records whether there was soap to rinse. Dragging follows the pointer and clears soap blobs
 * beneath it. Releasing checks for remaining soap, rewards a finished rinse, closes the shower at
 * full bathroom energy, and slides the head home. isSoapClear is shared with Paste, which clears
 * it when the sponge adds soap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowerTouchFollower : MonoBehaviour
{

    public static ShowerTouchFollower instance;
    private Vector3 originalPosition;
    public GameObject ShowerWater;
    private float myX;
    private bool rewardEnergy;
    [System.NonSerialized]
    public bool isSoapClear = true;

    private Coroutine layerWeight;
    private Coroutine moveToPosition;
    private bool isCoroutineRunning;


    // Start is called before the first frame update
    void Start()
    {
        instance = this;

        originalPosition = gameObject.transform.position;
    }
    private void OnMouseDown()
    {
        // A head grabbed while it slides home stops sliding, so it follows only the pointer.
        if (moveToPosition != null)
            StopCoroutine(moveToPosition);
        ShowerWater.GetComponent<ParticleSystem>().Play();
        Character.instance.PlayAnimation(Constants.BATHING);
        if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        // A rinse can earn a reward only if soap was present when it began, so rinsing an already
        // clean pet gives nothing.
        if (isSoapClear)
        {
            rewardEnergy = false;
        }
        else
        {
            rewardEnergy = true;
        }
    }

    private void OnMouseDrag()
    {

        // The pointer is placed at the head's own screen depth, so the head moves in a plane
        // facing the camera; y is then held at 9 or above.
        Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);

        Vector3 mousePosition = Input.mousePosition;
        Vector3 cursorScreenPosition = new Vector3(mousePosition.x, mousePosition.y, ScreenSpace.z);
        Vector3 mouseGround = Camera.main.ScreenToWorldPoint(cursorScreenPosition);

        if (mouseGround.y < 9)
            mouseGround.y = 9;

        transform.position = mouseGround;

        myX = transform.position.x;

        if (Character.instance != null)
        {
            foreach (Animator soap in BathRoom.instance.mySoap)
            {
                // Any blob within 0.5 world units horizontally of the head is rinsed, whatever its
                // height.
                if (Mathf.Abs(soap.transform.position.x - myX) < .5f)
                {
                    soap.SetBool("state", false);
                }
            }

        }
    }

    private void OnMouseUp()
    {
        gameObject.GetComponent<AudioSource>().Stop();
        Character.instance.PlayAnimation(Constants.SOAPING);
        // The flag ends true only if no blob is still soapy; with an empty list the loop doesn't
        // run and the flag keeps its value.
        foreach (Animator soap in BathRoom.instance.mySoap)
        {
            if (soap.GetBool("state") == true)
            {
                isSoapClear = false;
                break;
            }
            else
            {
                isSoapClear = true;
            }
        }

        if (isSoapClear)
        {
            BathRoom.instance.bubbleParticlesVFX.Stop();

            if (rewardEnergy)
            {
                // Coins and 2 or 3 XP stop at 95 energy, but 20 to 29 energy is still added.
                if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) < 95)
                {
                    Wallet.instance.IncreaseCoins(5, Wallet.instance.coinStartPosition);
                    XpLevel.instance.IncreaseXpValue(Random.Range(2, 4));
                }
                UIButtonHandler.instance.AddEnergy(Constants.BATHROOM_ENERGY, UIButtonHandler.instance.bathRoomButton, Random.Range(20, 30));
            }

            if (PlayerPrefs.GetFloat(Constants.BATHROOM_ENERGY) >= 100)
            {
                BathRoom.instance.isInShower = false;

                // A pending close is cancelled first, so quick releases schedule only one close,
                // 0.5 s later.
                if (IsInvoking())
                {
                    CancelInvoke();
                }

                Invoke("CloseShowerDelay", .5f);
            }
        }

        // StopEmitting lets drops already in the air finish.
        ShowerWater.GetComponent<ParticleSystem>().Stop(false, ParticleSystemStopBehavior.StopEmitting);

        moveToPosition = StartCoroutine(MoveToPosition());
    }


    void CloseShowerDelay()
    {
        BathRoom.instance.OnButton_CloseShower();
    }

    IEnumerator MoveToPosition()
    {
        // Moves the head back at 50 units a second, one step per frame, until it is within 0.1 of
        // its start.
        float distance = Vector3.Distance(transform.position, originalPosition);
        float speed = 50;
        while (distance > .1f)
        {
            float step = speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, originalPosition, step);
            distance = Vector3.Distance(transform.position, originalPosition);
            yield return 0;
        }
    }
    /// <summary>
    /// A layerValue of 0 ramps the layer weight down from 1; any other value ramps it up from 0, in
    /// 0.1 steps, one per physics step.
    /// </summary>
    private IEnumerator SetLayerWeightCoroutine(int layerIndex, float layerValue)
    {
        isCoroutineRunning = true;
        if (layerValue == 0)
        {
            layerValue = 1;

            while (layerValue > 0)
            {
                layerValue -= .1f;

                Character.instance.anim.SetLayerWeight(layerIndex, layerValue);
                yield return new WaitForFixedUpdate();
            }
        }
        else
        {
            layerValue = 0;
            while (layerValue < 1)
            {
                layerValue += .1f;

                Character.instance.anim.SetLayerWeight(layerIndex, layerValue);
                yield return new WaitForFixedUpdate();
            }
        }

        isCoroutineRunning = false;
    }


}
