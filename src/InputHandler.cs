/*
 * Polls input every frame and forwards it to the Director: keys, mouse clicks, one and two
 * touches, gaze dwell and portrait orientation. Clicks and touch starts raycast from the active
 * camera's screen point to select. Gaze casts straight from the dive camera and selects only after
 * one linger-selectable target stays under it for selectionTime seconds, tracked in isStillHit,
 * stillHit and firstHitTime. previousSelected and previousSelectedTime keep a just-chosen content
 * pin from firing again within lingerSelectBuffer seconds.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour {

    public Director director;
    public Camera diveCamera;
    private Selectable previousSelected;
    private float previousSelectedTime;
    private bool isStillHit;
    private float firstHitTime;
    private Selectable stillHit;
    public float selectionTime = 1.25f;
    /// <summary>
    /// Seconds after a linger selection during which the same content pin is ignored.
    /// </summary>
    private float lingerSelectBuffer = 2.5f;

    void Start () {
        if (director == null)
        {
            // The scene is searched by object name only when the inspector field is empty.
            director = GameObject.Find("Director").GetComponent<Director>();
        }

        if (diveCamera == null)
        {
            // Takes the first Camera found on the named object or its children.
            diveCamera = GameObject.Find("Dive_Camera").GetComponentsInChildren<Camera>()[0];
        }
    }
	
	void Update () {

        // All four pollers run every frame in this order.
        CheckPC();
        CheckTouches();
        CheckLinger();
        CheckCardboardTilt();
	}

    /*
     * The methods beginning with Check are pollers-- these functions check for events 
     * and communicate them to the Director.
     */

    private void CheckPC()
    {

        //Active only on PC builds, allowing us to use GetKeyDown()
        if (Input.GetKeyDown("v"))
        {
            director.KeypressEvent("v");
        } else if (Input.GetKeyDown("w"))
        {
            director.KeypressEvent("w");
        }
        else if (Input.GetKeyDown("a"))
        {
            director.KeypressEvent("a");
        }
        else if (Input.GetKeyDown("s"))
        {
            director.KeypressEvent("s");
        }
        else if (Input.GetKeyDown("d"))
        {
            director.KeypressEvent("d");
        }
        else if (Input.GetKeyDown("e"))
        {
            director.KeypressEvent("e");
        }
        else if (Input.GetKeyDown("c"))
        {
            director.KeypressEvent("c");
        }

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHelper(Input.mousePosition);
        }
    }

    private void CheckTouches()
    {
        // Three or more touches are ignored. A single touch selects when it begins and drags when
        // it moves.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                
                RaycastHelper(Input.GetTouch(0).position);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Press drag = new Press(Input.GetTouch(0));
                director.DragEvent(drag);
            }
        }
        else if (Input.touchCount == 2)
        {
            // Only the first finger's phase is checked, so a pinch is reported only on frames
            // where that finger moves.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Press drag1 = new Press(Input.GetTouch(0));
                Press drag2 = new Press(Input.GetTouch(1));
                director.TwoTouchEvent(drag1, drag2);
            }
        }
    }

    private void CheckLinger()
    {
       
        Ray ray = new Ray(diveCamera.transform.position, diveCamera.transform.forward);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {

            if (hit.transform.gameObject.GetComponent<Selectable>() != null)
            {

                Selectable selectableHit = hit.transform.gameObject.GetComponent<Selectable>();

                if (selectableHit.IsLingerSelectable())
                {
                    // If we just selected and are still hit by the same pin, don't select again right away
                    if (selectableHit is SelectableContentPin && previousSelected == selectableHit && Time.time - previousSelectedTime < lingerSelectBuffer)
                    {
                        NotHitting();
                        return;
                    }

                    if (isStillHit && selectableHit == stillHit && selectableHit.IsLingerSelectable())
                    {
                        // With selectionTime 1.25 and a first hit at 3.0, the reticle shows 0.4 at
                        // 3.5 and the selection fires at 4.25.
                        if (Time.time - firstHitTime >= selectionTime)
                        {
                            // Since we are switching the scene, we know that timer has been satisfied here.
                            // Therefore, we can safely reset it.
                            isStillHit = false;
                            // isStillHit was just cleared, so the next frame on the same target
                            // starts a fresh timer once the buffer allows it.
                            director.AnimateReticle(1);
                            director.LingerSelected(selectableHit);
                            previousSelected = selectableHit;
                            previousSelectedTime = Time.time;
                        }
                        else
                        {
                            director.AnimateReticle((Time.time - firstHitTime)/selectionTime);
                        }
                    }
                    else
                    {
                        // A new target restarts the timer and gives it focus, taking it from the old one.
                        if ( stillHit != null )
                        {
                            director.ToggleSelectableFocus(stillHit, false);
                        }
                        // A new target restarts the dwell timer from this frame.
                        firstHitTime = Time.time;
                        isStillHit = true;
                        stillHit = selectableHit;
                        director.ToggleSelectableFocus(selectableHit, true);
                    }
                }
                else
                {
                    NotHitting();
                }
            }
            else
            {
                NotHitting();
            }
        }
        else
        {
            NotHitting();
        }
    }

    private void CheckCardboardTilt()
    {
        // Fires on every frame the device is in portrait, not just once on the change.
        if (Input.deviceOrientation == DeviceOrientation.Portrait)
        {
            director.CardboardTilt();
        }
    }
    
    /*
     * Helper functions
     */

    private void NotHitting()
    {
        // The target that had the gaze loses its focus.
        if ( stillHit != null )
        {
            director.ToggleSelectableFocus(stillHit, false);
        }
        // Clearing the gaze state makes the next hit start a new timer, and the reticle returns to
        // empty.
        isStillHit = false;
        stillHit = null;
        director.AnimateReticle(0);
    }

    private void RaycastHelper(Vector3 position)
    {
        // Uses CameraOperator's active camera, not diveCamera; only the nearest hit counts, so an
        // object without Selectable in front blocks the selection.
        Ray ray = CameraOperator.GetActiveCamera().ScreenPointToRay(position);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            Selectable selectable = hit.transform.gameObject.GetComponent<Selectable>();
            if ( selectable != null)
            {
                director.SelectEvent(selectable);
            }
        }
    }

    /*
     * Buttons communicate events via these methods, which propagate the calls to Director.
     */

    public void OnClickMap()
    {
        director.ClickMap();
    }

    public void OnClickFinger()
    {
        director.ClickFinger();
    }

    public void OnClickGyro()
    {
        director.ClickGyro();
    }

    public void OnClickCardboard()
    {
        director.ClickCardboard();
    }
}
