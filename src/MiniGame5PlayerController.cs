/*
 * Moves one paddle of the paddle-and-ball match, either from touch input or as a computer
 * opponent, by setting its Rigidbody velocity on each physics step while the match is in play.
 * FixedUpdate picks the player or AI path. The AI first builds a target: either the ball's
 * position or the paddle's own start point. Both paths then go through MovePaddle, which locks
 * onto one finger, clamps Y to the paddle's half and holds Z at the start depth. Start must run
 * before the first FixedUpdate, because rigid and startingPosition are only filled there.
 */
using UnityEngine;

public class MiniGame5PlayerController : MonoBehaviour
{
    [System.NonSerialized]
    public Rigidbody rigid;
    /// <summary>
    /// Captured in Start; its Z fixes the paddle's depth for every move, and the AI steers back to
    /// it when returning.
    /// </summary>
    Vector3 startingPosition;

    public enum Entity
    {
        player,
        bot
    }

    public Entity currentEntity;

    public enum PaddlePosition
    {
        bottom,
        top
    }


    public PaddlePosition paddlePosition;


    [System.NonSerialized]
    public float IADifficultyMultiplier;
    /// <summary>
    /// Written by the two target getters and read in MovePaddle to choose the slower return speed.
    /// </summary>
    bool AIreturning;

    /// <summary>
    /// Halves AI speed while returning: with multiplier 2 and a 1 unit gap the speed is 30 * 2 *
    /// 0.5 = 30.
    /// </summary>
    float returningOffset = .5f;

    private void Start()
    {
        startingPosition = transform.position;
        rigid = gameObject.GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // Paddles are only driven while the match status is game.
        if (MiniGame5GameManager.instance.matchStatus != MiniGame5GameManager.MatchStatus.game)
            return;

        if (currentEntity == Entity.player)
        {
            PlayerMovePaddle();
        }
        else
        {
            AIMovePaddle();
        }
    }


    void AIMovePaddle()
    {
        Vector3 target = new Vector3();

        if (paddlePosition == PaddlePosition.top)
        {
            // For the top paddle, a ball below y = 0 is on the other half, so the paddle heads
            // home instead of chasing.
            if (MiniGame5BallPhysics.instance.transform.position.y < 0)
            {
                target = getOutFieldTarget();
            }
            else
            {
                target = getInFieldTarget();
            }
        }
        else
        {
            if (MiniGame5BallPhysics.instance.transform.position.y >= 0)
            {
                target = getOutFieldTarget();
            }
            else
            {
                target = getInFieldTarget();

            }
        }
        // A default Touch has fingerId 0, so the AI takes the finger lock as finger 0 on its
        // first move and keeps it in MovePaddle.
        MovePaddle(target, new Touch());
    }

    /// <summary>
    /// Velocity is distance times this gain; the cap below applies to the player only: 1 unit away
    /// gives 30, 2 units gives 60, capped to 50.
    /// </summary>
    float paddleBaseSpeed = 30f;
    float paddleMaxAcceleration = 50f;



    #region AI movement
    /// <summary>
    /// Follows the ball in X and Y but stays at its own depth, and clears the returning flag so
    /// full AI speed is used.
    /// </summary>
    Vector3 getInFieldTarget()
    {
        Vector3 target = new Vector3();
        AIreturning = false;
        target.x = MiniGame5BallPhysics.instance.transform.position.x;
        target.y = MiniGame5BallPhysics.instance.transform.position.y;
        target.z = startingPosition.z;
        return target;
    }

    Vector3 getOutFieldTarget()
    {
        Vector3 target = new Vector3();
        AIreturning = true;
        target.x = startingPosition.x;
        target.z = startingPosition.z;
        target.y = startingPosition.y;
        return target;
    }
    #endregion

    /// <summary>
    /// Finger that owns the paddle; -256 means no finger holds it.
    /// </summary>
    int currentTouchID = -256;
    /// <summary>
    /// Once true, later touches may land on the other half and still drag the paddle, clamped to
    /// its own half.
    /// </summary>
    bool grabbed;

    #region Player movement
    void PlayerMovePaddle()
    {
        // Every active touch is offered to MovePaddle, which ignores those not from the owning
        // finger.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended)
            {
                MovePaddle(Camera.main.ScreenToWorldPoint(touch.position), touch);
            }
            else
            {
                // Any touch that reaches Ended releases the grab and stops the paddle.
                currentTouchID = -256;
                grabbed = false;
                rigid.velocity = Vector3.zero;
            }
        }
    }

    void MovePaddle(Vector3 targetPosition, Touch touchpoint)
    {
        // A new grab has to start on the paddle's own half.
        if (!checkIfInputInCorrectField(targetPosition) && grabbed == false)
            return;

        // While one finger owns the paddle, other fingers are ignored.
        if (touchpoint.fingerId != currentTouchID && currentTouchID != -256)
            return;

        currentTouchID = touchpoint.fingerId;
        grabbed = true;
        targetPosition = clampTargetY(targetPosition);
        // Z is forced back to the start depth so the paddle never leaves its plane.
        targetPosition.z = startingPosition.z;

        //Move the paddle toward the movement
        Vector3 direction = targetPosition - transform.position;
        Vector3 calculatedSpeed = direction * paddleBaseSpeed;
        if (calculatedSpeed.magnitude > paddleMaxAcceleration)
        {
            calculatedSpeed = calculatedSpeed.normalized * paddleMaxAcceleration;
        }

        // The player's speed is capped at paddleMaxAcceleration; the AI speed is uncapped and
        // scaled by difficulty instead.
        if (currentEntity == Entity.player)
        {
            rigid.velocity = calculatedSpeed;
        }
        else
        {
            if (AIreturning == false)
            {
                rigid.velocity = direction * (paddleBaseSpeed * IADifficultyMultiplier);
            }
            else
            {
                rigid.velocity = direction * (paddleBaseSpeed * IADifficultyMultiplier * returningOffset);
            }
        }
    }

    /// <summary>
    /// Keeps each paddle on its own half with a 1 unit gap at the centre line; a touch at y = 6 for
    /// the top paddle becomes 4.3.
    /// </summary>
    Vector3 clampTargetY(Vector3 targetPosition)
    {
        if (paddlePosition == PaddlePosition.bottom)
        {
            targetPosition.y = Mathf.Clamp(targetPosition.y, -4.3f, -0.5f);
        }
        else if (paddlePosition == PaddlePosition.top)
        {
            targetPosition.y = Mathf.Clamp(targetPosition.y, 0.5f, 4.3f);
        }
        return targetPosition;
    }

    /// <summary>
    /// Reports whether the target lies on this paddle's half; y exactly 0 is accepted for both
    /// paddles.
    /// </summary>
    bool checkIfInputInCorrectField(Vector3 target)
    {
        target.z = 0;

        if (target.y > 0 && paddlePosition == PaddlePosition.bottom)
        {
            return false;
        }
        if (target.y < 0 && paddlePosition == PaddlePosition.top)
        {
            return false;
        }

        return true;
    }

    #endregion
}
