/*
 * Represents one box on a grid, turning its grid index into a world position from a base corner
 * and the size of its BoxCollider. tick moves the box down one row unless the row below would fall
 * under MiniGame3Constants.tag_minYGridValue, and it reports whether the box moved. destroyBox
 * blinks the renderer and then destroys the object. initializePositionAndIndex must run first,
 * because setIndex places the box relative to the stored base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGame3Box : MonoBehaviour
{
    public Vector2 _index;
    private Vector2 _initialPosition;
    private float _delay = 1.0f;
    private float depth = -1f;

    private bool moveDown()
    {
        // At the lowest allowed row it returns false and leaves the index unchanged.
        if (_index.y - 1 < MiniGame3Constants.tag_minYGridValue)
        {
            return false;
        }
        this._index.y -= 1;
        this.setIndex(this._index);
        return true;
    }

    private Vector3 getPositionFromIndex(Vector2 index)
    {
        // BoxCollider.size is in local space, so the transform's scale is not applied here.
        float sizeX = transform.GetComponent<BoxCollider>().size.x;
        float sizeY = transform.GetComponent<BoxCollider>().size.y;
        return new Vector3(_initialPosition.x + sizeX * index.x, _initialPosition.y + sizeY * index.y, depth);
    }

    public void initializePositionAndIndex(Vector3 initialPosition, Vector2 index)
    {

        float sizeX = transform.GetComponent<BoxCollider>().size.x;
        float sizeY = transform.GetComponent<BoxCollider>().size.y;

        // The half-size offset puts the box center in the middle of its cell: with corner
        // (0,0,-1), size (1,1) and index (2,3), the box lands at (2.5,3.5,-1).
        _initialPosition.x = initialPosition.x + sizeX / 2;
        _initialPosition.y = initialPosition.y + sizeY / 2;
        this.depth = initialPosition.z;
        this.setIndex(index);
    }

    public float getDelay()
    {
        return this._delay;
    }

    public void setDelay(float delay)
    {
        this._delay = delay;
    }

    public Vector2 getIndex()
    {
        return this._index;
    }
    public void setIndex(Vector2 index)
    {
        this._index = index;
        this.transform.position = getPositionFromIndex(this._index);
    }

    public bool tick()
    {
        return this.moveDown();
    }

    public void destroyBox()
    {
        this.StartCoroutine(blinkAndDestroy(0.1f, 6));
    }

    //Animation for dissapeare
    IEnumerator blinkAndDestroy(float time, int blinkCount)
    {
        bool isActive = true;
        GameObject sprite = transform.gameObject;
        while (blinkCount > 0)
        {
            yield return new WaitForSeconds(time);
            sprite.GetComponent<Renderer>().enabled = isActive;
            // With six blinks and 0.1 s waits, enabled goes true, false, true, false, true, false,
            // so the box ends hidden after about 0.6 s and is then destroyed.
            isActive = isActive ? false : true;
            blinkCount--;
        }
        Destroy(transform.gameObject);
    }
}
