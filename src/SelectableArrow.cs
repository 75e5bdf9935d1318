/*
 * Arrow that switches the Director to its destination sphere when activated and enlarges while it
 * has gaze focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectableArrow : Selectable {

    public GameModeSphere destinationScene;
    private bool inFocus;
    private bool grown = false;
    public Transform target;
    private float yVelocity = 0.0f;
    public float smoothTime = 0.5f;

	// ---Setup and Animate Arrow---

    void Start()
    {
        director = GameObject.Find("Director").GetComponent<Director>();
        InvokeRepeating("Animate", smoothTime, 0.05f);
    }

    void Animate()
    {
    }

    void Update()
    {
        // While focused, the scale is set to a fixed 0.15 each frame. Otherwise SmoothDamp from
        // 0.10 to 0.10 returns 0.10, so the arrow drops straight back to that size instead of
        // easing.
        if (inFocus && !grown)
        {
            Vector3 temp = new Vector3(0.15f, 0.15f, 0.15f);
            transform.localScale = temp;
        }
        else
        {
            float newScale = Mathf.SmoothDamp(0.10f, 0.10f, ref yVelocity, smoothTime);
            transform.localScale = new Vector3(newScale, newScale, newScale);
        }
    }

    /*
     *  Methods to override from Selectable
     */

    public override void ToggleFocus(bool animate)
    {
        // InputHandler passes true when the gaze reaches the arrow and false when it leaves.
        inFocus = animate;
    }

    public override void OnActivate()
    {
        director.SwitchScene(destinationScene);
    }
}
