/*
 * Spins this object about its z axis by speed degrees each frame, so at 60 fps and speed 1 it
 * turns 60 degrees a second.
 */
using UnityEngine;

public class ObjectRotate : MonoBehaviour
{
    private Transform trans;
    [Range(0.1f, 10)]
    public float speed = .1f;

    // Start is called before the first frame update
    void Start()
    {
        trans = gameObject.transform;
    }

    // Update is called once per frame
    void Update()
    {
        trans.eulerAngles += new Vector3(0, 0, speed);
    }
}
