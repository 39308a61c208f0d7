/*
 * Controls the ball's physics and reports goals. A static instance lets the game manager reach it.
 * Each frame the speed is capped, and every collision plays a sound. Contact with a Player-tagged
 * paddle pushes the ball away from the contact point. Leaving a Goal trigger calls BottomWin or
 * TopWin, chosen by the ball's height.
 */
using UnityEngine;
using System;

public class MiniGame5BallPhysics : MonoBehaviour
{
    public static MiniGame5BallPhysics instance;
    [NonSerialized] public Rigidbody rigid;

    void Awake()
    {
        rigid = this.gameObject.GetComponent<Rigidbody>();
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is capped at 15 units per second every frame, whatever force the paddles add.
        rigid.velocity = Vector3.ClampMagnitude(rigid.velocity, 15f);
        float minimum_velocity = 2;

        if (rigid.velocity.magnitude < minimum_velocity) 
        {
            rigid.velocity = rigid.velocity * minimum_velocity;
        }
    }

    private void OnCollisionEnter(Collision obj)
    {
        MiniGame5SoundManager.instance.PlaySound(MiniGame5SoundManager.instance.ball);

        if (obj.transform.tag == "Player")
        {
            Vector3 distance = this.transform.position - obj.contacts[0].point;
            // The force scales with the contact-to-centre vector: a contact 0.5 units from the
            // centre gives a push of 25.
            rigid.AddForce(distance * 50f);
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Goal")
        {
            GetSucked(obj.transform);
        }
    }

    private void OnTriggerExit(Collider obj)
    {

        if (obj.tag == "Goal")
        {
            Die();
        }
    }

    public void GetSucked(Transform suckTransform)
    {
        Vector3 direction = (suckTransform.position - this.transform.position).normalized;
        float suckStrenght = 2f;

        rigid.velocity = (direction / suckStrenght) * rigid.velocity.magnitude;
    }

    private void Die()
    {
        // Leaving a goal with y above 0 scores for the bottom side; otherwise the top side scores.
        if (this.transform.position.y > 0)
        {
            MiniGame5GameManager.instance.BottomWin();
        }
        else
        {
            MiniGame5GameManager.instance.TopWin();
        }
    }

    public void SetBallAtPosition(Vector3 position)
    {
        // Velocity is zeroed before the teleport, so the ball waits at rest for the next serve.
        rigid.velocity = Vector3.zero;
        this.transform.position = position;
    }

}
