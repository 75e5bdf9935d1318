/*
 * The Cardboard scheme gathers every Camera under the container, children included, and shows the
 * reticle on entry and hides it on exit.
 */
using UnityEngine;


public class ControlsCardboard : Controls {

    private void Start() {
        allowLinger = true;
        if(container == null) {
            container = GameObject.Find("Dive_Camera");
        }

        // Setup cameras
        cameras = container.GetComponentsInChildren<Camera>();

        // Starts disabled until CameraOperator.SwitchControls enters it.
        ExitMode();
    }

    public override void EnterMode() {
        base.EnterMode();
        CameraOperator.ToggleReticle(true);
        fader.transform.parent = this.transform;
    }

    public override void ExitMode() {
        base.ExitMode();
        CameraOperator.ToggleReticle(false);
    }

}
