/*
 * When the sponge touches this paste, it turns the soap animation on and marks the shower as
 * having soap to rinse.
 */
using UnityEngine;

public class Paste : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Sponge")
        {
            GetComponent<Animator>().SetBool("state", true);
            ShowerTouchFollower.instance.isSoapClear = false;
        }
    }
}
