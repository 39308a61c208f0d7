/*
 * Fires named Animator triggers on demand with optional sound and particles, and picks parrot and
 * monkey moves from the current animation state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AnimationTrigger : MonoBehaviour
{
    public ParticleSystem particleVFX;

    private Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Animate(string TriggerName)
    {
        anim.SetTrigger(TriggerName);
        if (GetComponent<AudioSource>() != null)
        {
            // Sound plays only when the saved setting is exactly 1; an unset setting reads as 0
            // and stays silent.
            if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
            {
                GetComponent<AudioSource>().Play();
            }
        }
        if (particleVFX != null)
        {
            particleVFX.Play();
        }
    }

    public void AnimateParrot()
    {
        // Flips the parrot toward the other side; in any other state, including mid-transition,
        // the call does nothing.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("ParrotIdleRight"))
        {
            Animate("TransitLeft");
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("ParrotIdleLeft"))
        {
            Animate("TransitRight");
        }
    }

    public void AnimationMonkey()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("MonkeyIdle"))
        {
            anim.SetTrigger("Jump");
            if (PlayerPrefs.GetInt(Constants.SOUND) == 1)
            {
                GetComponentInChildren<AudioSource>().Play();
            }
        }
    }
}
