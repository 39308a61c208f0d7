/*
 * Lets the player drag a food sprite to the character and feed it. Dragging moves the sprite under
 * the pointer only when the sleeping flag is off, the character idles or eats, and no blocking
 * panel is open. Trigger events mark when the sprite is close enough to eat and drive the
 * character's eating pose. Releasing it calls EatFood when in range and snaps it back to its
 * parent's position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FoodTouchFollower : MonoBehaviour
{
    bool didEat;
    bool isMouseClicked;
    bool isInEatRange;
    int randNo;
    bool canMoveFood = true;

    void OnMouseDrag()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) == 1)
            return;

        if(canMoveFood)
        {
            if(Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.IDLE) || Character.instance.anim.GetCurrentAnimatorStateInfo(0).IsName(Constants.EAT))
            {
                if(!UIButtonHandler.instance.isPotionCabinetOpen && !UIButtonHandler.instance.levelCompletedPanel.activeSelf && !UIButtonHandler.instance.xpLevelPanel.activeSelf)
                {
                    Vector3 position = Input.mousePosition;
                    // ScreenToWorldPoint needs a depth, so the near clip plane is used; the
                    // sprite's own z is then restored, so only x and y follow the pointer.
                    position.z = Camera.main.nearClipPlane;
                    Vector3 dragPos = Camera.main.ScreenToWorldPoint(position);
                    dragPos.z = gameObject.transform.position.z;
                    gameObject.transform.position = dragPos;
                }
            }
        }
    }

    void OnMouseUp()
    {
        if (PlayerPrefs.GetInt(Constants.IS_SLEEPING) != 1)
            Character.instance.ChangeLayerState(false);

        if (isInEatRange)
        {
            EatFood();
        }

        if (didEat)
            didEat = false;

        canMoveFood = true;

        // Zero local position returns the sprite to its parent, the item slot holding its Food
        // component.
        transform.localPosition = Vector3.zero;
    }

    private void createNewFood()
    {
        didEat = false;
        GetComponent<Image>().enabled = true;
        if (PlayerPrefs.GetInt(Constants.XP_LEVEL) >= Constants.GROWNUP_LEVEL_THRESHOLD)
        {
            // Int Range excludes the maximum: grown-up players get sprites 7 to 62 and younger
            // ones 1 to 6, loaded from Resources by number.
            randNo = UnityEngine.Random.Range(7, 63);
        }
        else
        {
            randNo = UnityEngine.Random.Range(1, 7);
        }

        GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Textures/Foods/" + randNo);
        gameObject.GetComponent<Animator>().SetTrigger("ShowFood");

        // The first call is silent because isMouseClicked turns true only after it.
        if (isMouseClicked)
        {
            if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
                GetComponent<AudioSource>().PlayOneShot(AudioManager.instance.foodPopUp);
        }

        isMouseClicked = true;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "Collider" && !didEat)
        {
            isInEatRange = true;
        }

        if (coll.name == "Range")
        {
            Character.instance.ChangeLayerState(true);
        }

    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.name == "Collider")
            isInEatRange = false;

        if (coll.name == "Range")
        {
            Character.instance.ChangeLayerState(false);
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.name == "Range")
        {
            // Sets the Eat clip on animator layer 1 by distance: time = 0.05 − clamp(d/20, 0,
            // 0.05), so d = 0 gives 0.05, d = 0.5 gives 0.025 and d ≥ 1 gives 0.
            Character.instance.anim.Play("Eat", 1, 0.05f - Mathf.Clamp((Vector3.Distance(transform.position, coll.transform.position) / 20f), 0f, 0.05f));
        }
    }

    private void EatFood()
    {
        canMoveFood = false;

        // Below 100 kitchen energy, the character eats and gains the parent Food's
        // energyFillAmount; otherwise it plays the refusal animation and sound. Range(0, 5) picks
        // 0–4, so the XP roll succeeds one time in five.
        if (PlayerPrefs.GetFloat(Constants.KITCHENROOM_ENERGY) < 100f)
        {
            didEat = true;

            Character.instance.ChangeLayerState(false);

            UIButtonHandler.instance.AddEnergy(Constants.KITCHENROOM_ENERGY, UIButtonHandler.instance.kitchenRoomButton, transform.parent.GetComponent<Food>().energyFillAmount);

            if (UnityEngine.Random.Range(0, 5) == 3)
            {
                XpLevel.instance.IncreaseXpValue(UnityEngine.Random.Range(1, 2));
            }

            UIButtonHandler.instance.AddEnergy(Constants.BATHROOM_ENERGY, UIButtonHandler.instance.bathRoomButton, UnityEngine.Random.Range(-3, -6));

            Character.instance.anim.Play("Eat", 0, 0.1f);

            Character.instance.PlayCharacterSound(AudioManager.instance.eat, 0f);

            FoodUtils.instance.CharacterAteFood(transform.parent.gameObject);
        }
        else
        {
            Character.instance.ChangeLayerState(false);

            Character.instance.PlayAnimation(Constants.REFUSES_TO_EAT, 0f, null, null, null);

            Character.instance.PlayCharacterSound(AudioManager.instance.refusesToEat, 0f);
        }
    }
}
