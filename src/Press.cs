/*
 * Carries one pointer sample: its position, its movement since the last frame and the elapsed
 * time. It is built from a bare position, from explicit values or from a Unity Touch.
 * CheckSelectOnly is true only for the position-only constructor, which leaves the delta and the
 * time at zero.
 */
using UnityEngine;

public class Press {

    private Vector2 position;
    private Vector2 deltaPosition;
    private float deltaTime;
    private bool isTouch;
    /// <summary>
    /// Stays at its default value for the two constructors that take no Touch, so TouchInfo then
    /// returns an empty Touch.
    /// </summary>
    private Touch touch;
    private bool checkSelectOnly = true;

    public Press(Vector2 position)
    {
        checkSelectOnly = true;
        this.position = position;
    }

    public Press(Vector2 position, Vector2 deltaPosition, float deltaTime)
    {
        checkSelectOnly = false;
        this.position = position;
        this.deltaPosition = deltaPosition;
        this.deltaTime = deltaTime;
    }

    public Press(Touch touch)
    {
        checkSelectOnly = false;
        this.position = touch.position;
        this.deltaPosition = touch.deltaPosition;
        this.deltaTime = touch.deltaTime;
        this.touch = touch;
        this.isTouch = true;
    }

    public bool CheckSelectOnly
    {
        get
        {
            return checkSelectOnly;
        }
    }

    public Vector2 Position
    {
        get
        {
            return position;
        }
    }

    public Vector2 DeltaPosition
    {
        get
        {
            return deltaPosition;
        }
    }

    public float DeltaTime
    {
        get
        {
            return deltaTime;
        }
    }

    public Touch TouchInfo
    {
        get
        {
            return touch;
        }
    }

}
