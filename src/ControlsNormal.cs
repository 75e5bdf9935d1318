/*
 * The Normal scheme uses the Camera components on "Simple Camera" itself and hides the reticle.
 */
using UnityEngine;


/// <summary>
/// Simulates previous Normal mode.
/// </summary>
public class ControlsNormal : Controls {

    private void Start() {
        if (container == null) {
            container = GameObject.Find("Simple Camera");
        }

        cameras = container.GetComponents<Camera>();

        ExitMode();
    }

    public override void EnterMode() {
        base.EnterMode();

        CameraOperator.ToggleReticle(false);

        fader.transform.SetParent(this.transform);
    }

    public override void ExitMode() {
        // Rotations are reset to identity before the cameras are disabled, so offsets added while
        // in this mode do not carry over when it is entered again.
        ResetCameras();
        base.ExitMode();

    }

    public override void ResetCameras() {
        foreach (Camera camera in cameras) {
            camera.transform.rotation = Quaternion.identity;
        }
    }

}
