/*
 * The player of mini-game 2: each direction button moves it one step (step world units) while a
 * game runs, and each step scores 1. A new game puts it back where the scene placed it.
 */
using UnityEngine;

public class MiniGame2Player : MonoBehaviour
{
    public static MiniGame2Player instance;
    public float step = 64f;

    private Vector3 startPosition;

    void Awake()
    {
        instance = this;
        startPosition = transform.position;
    }

    public void ResetPosition()
    {
        transform.position = startPosition;
    }

    public void OnMoveLeft()
    {
        Move(Vector3.left);
    }

    public void OnMoveRight()
    {
        Move(Vector3.right);
    }

    public void OnMoveUp()
    {
        Move(Vector3.up);
    }

    public void OnMoveDown()
    {
        Move(Vector3.down);
    }

    private void Move(Vector3 direction)
    {
        if (!MiniGame2GameManager.instance.isGameRunning)
        {
            return;
        }

        transform.position += direction * step;
        MiniGame2GameManager.instance.score++;
    }
}
