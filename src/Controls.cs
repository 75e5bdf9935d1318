/*
 * Shared base for control schemes: EnterMode enables every camera in the array a subclass fills in
 * its Start and hides the fader, and ExitMode disables those cameras.
 */
using UnityEngine;


/// <summary>
/// Base Controls class.
/// </summary>
public class Controls : AbstractControls {

    public GameObject fader;

    /// <summary>
    /// Only the Cardboard scheme sets this to true in its Start.
    /// </summary>
    protected bool allowLinger = false;
    protected bool allowTouch = true;

    public bool AllowLinger { get { return allowLinger; } }
    public bool AllowTouch { get { return allowTouch; } }

    public override void EnterMode() {

        // Enable cameras
        foreach (Camera camera in cameras) {
            camera.enabled = true;
        }

        fader.SetActive(false);
    }

    public override void ExitMode() {
        // Disable cameras
        foreach (Camera camera in cameras) {
            camera.enabled = false;
        }
    }

    public override void ResetCameras() {

    }

    protected void DoNothing() {}

    /// <summary>
    /// The subclass must have filled a non-empty cameras array before this is read.
    /// </summary>
    public Camera ActiveCamera {   // This is the primary camera
        get { return cameras[0]; }
    }

}
