/*
 * Runs a viewing sphere as a game mode. The sphere is hidden on Start. On entry it waits a
 * configurable delay, moves the camera node to the sphere's center, turns the sphere to the
 * headset's heading under gyro or cardboard controls, and then shows its renderer and every child
 * content canvas. It also counts the distinct content pins discovered and the total content items
 * registered through ContentAdded. Exit and reset both hide the sphere after a short pause that
 * also resets the cameras.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameModeSphere : GameMode {

    private GameObject sphere;
    /// <summary>
    /// Holds each content pin already counted, so a pin scores once until ResetScore clears the
    /// list.
    /// </summary>
    private ArrayList discoveredContent = new ArrayList();
    public string Tag;
    private int contentCounter;
    private int totalNumContent;
    private float waitTime;
    private float offset;

    public override int GetCounterValue()
    {
        return contentCounter;
    }

    public override int GetTotalContentNum()
    {
        return totalNumContent;
    }

    public override bool IsNewContent(Selectable selectable)
    {
        // Selectables that are not pins, and pins already seen, return false and leave the count
        // unchanged.
        if ( selectable is SelectableContentPin && !discoveredContent.Contains(selectable) )
        {
            discoveredContent.Add(selectable);
            contentCounter++;
            return true;
        }

        return false;
    }

    public void ResetScore()
    {
        discoveredContent.Clear();
        contentCounter = 0;
    }

	// ---Setup and Delegate Updating---

    void Start()
    {
        sphere = this.gameObject;
        Hide();
    }

    public override void UpdateDelegates()
    {
        // Reset and exit both hide the sphere, pinches and control changes are ignored, and only
        // normal controls turn the view by dragging.
        resetDelegate = new ResetDelegate(Hide);
        enterDelegate = new ResetDelegate(Enter);
        exitDelegate = new ResetDelegate(Exit);
        twoPressDelegate = new TwoPressDelegate(DoNothing);
        changeDelegate = new ChangeDelegate(DoNothing);

        if (CameraOperator.GetCurrentControls() is ControlsNormal)
        {
            dragDelegate = new DragDelegate(DragNormal);
        }
        else
        {
            dragDelegate = new DragDelegate(DoNothing);
        }
    }

	// ---State Switcher---

    private void Enter()
    {
        // A coroutine lets the delay pass without blocking the frame; waitTime stays zero until
        // SetWaitTime is called.
        StartCoroutine(Wait());
    }

    public override void SetWaitTime(float time)
    {
        waitTime = time;
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(waitTime);
                
        CameraOperator.SetPositionCameraNode(sphere.transform.position);

        // Rotate field of view toward camera direction if necessary
        if (CameraOperator.GetCurrentControls() is ControlsGyro || CameraOperator.GetCurrentControls() is ControlsCardboard)
        {
            // Get camera direction after transition
            GameObject dive_camera = GameObject.Find("Dive_Camera");
            Vector3 cameraOrientation = dive_camera.transform.eulerAngles;

            // Get sphere orientation
            Vector3 sphereOrientation = this.transform.eulerAngles;
            float rotationY = this.transform.localRotation.y;

            // Set sphere orientation to match camera
            Vector3 newRotation = new Vector3(sphereOrientation.x, offset + sphereOrientation.y + (cameraOrientation.y - sphereOrientation.y), sphereOrientation.z);
            this.transform.eulerAngles = newRotation;
        }
        Reveal();
    }

    private void Exit()
    {        
        Hide();
    }

	// ---Coordinate and Rotate Field of View---

    private void DragNormal(Press press)
    {
        float rotateSpeed = 5f;
        Vector2 deltaPosition = press.DeltaPosition;
        // Vertical finger motion tilts the view about x and horizontal motion turns it about y,
        // scaled by 5 and the frame time. A 40 pixel move at 0.02 s gives 4 degrees.
        CameraOperator.AddEulerAnglesCamera(new Vector3(deltaPosition.y * Time.deltaTime * rotateSpeed, -deltaPosition.x * Time.deltaTime * rotateSpeed, 0));
    }

	// ---Reveal and Hide Mechanisms---

    private void Reveal()
    {
        sphere.GetComponent<Renderer>().enabled = true;
        UIContentManager[] contents = this.GetComponentsInChildren<UIContentManager>();
        foreach (UIContentManager ucim in contents)
        {
            ucim.transform.GetComponent<Canvas>().enabled = true;
        }
    }

    private void Hide()
    {
        StartCoroutine(PauseAndHide());
    }

    IEnumerator PauseAndHide()
    {
        // Runs after the 0.4 s pause, and Start calls it as well, so the cameras reset every time
        // the sphere hides.
        yield return new WaitForSeconds(0.4f);
        CameraOperator.ResetCameras();
        sphere.GetComponent<Renderer>().enabled = false;
        UIContentManager[] contents = this.GetComponentsInChildren<UIContentManager>();
        foreach (UIContentManager ucim in contents)
        {
            ucim.transform.GetComponent<Canvas>().enabled = false;
        }
    }

    public void ContentAdded()
    {
        // Raises the total only; discovering content changes contentCounter and never this value.
        totalNumContent++;
    }
}
