/*
 * Static hub that routes all camera work to whichever Controls instance is current. SwitchControls
 * calls ExitMode on the previous scheme before EnterMode on the new one, so only one scheme's
 * cameras are enabled at a time. The reticle must be assigned through Reticle before ToggleReticle
 * or AnimateReticle is called, and cameraNode must be set before SetPositionCameraNode.
 */
using UnityEngine;

/// <summary>
/// Single interface to universally move camera regardless of input method.
/// The camera should ONLY be moved by the currently active control scheme.
/// </summary>
public class CameraOperator {

    public static GameObject cameraNode;
    private static Controls currentControls;

    private static ReticleBehavior reticleBehavior; // Used for Cardboard 2 tapping and Gyro modes
    public static ReticleBehavior Reticle { set { reticleBehavior = value; } }

        
    public static void SwitchControls(Controls controls) {
        if (currentControls != null) {
            currentControls.ExitMode();
        }
        currentControls = controls;
        currentControls.EnterMode();
    }

    public static void ToggleReticle(bool on) {
        if (on) {
            reticleBehavior.Reveal();
        } else {
            reticleBehavior.Hide();
        }
    }

    /// <summary>
    /// The percentage is forwarded only while the reticle is active, so calls made while it is
    /// hidden have no effect.
    /// </summary>
    public static void AnimateReticle(float percentage) {
        if (reticleBehavior.IsActive) {
            reticleBehavior.SetPercentage(percentage);
        }
    }

    public static void SetPositionCameraNode(Vector3 position) {
        cameraNode.transform.position = position;
    }

    public static void AddEulerAnglesCamera(Vector3 angles) {
        // Euler offsets apply only in Normal mode; under any other scheme this call does nothing.
        if (currentControls is ControlsNormal) {
            ControlsNormal controls = currentControls as ControlsNormal;
            Camera camera = controls.ActiveCamera;
            camera.transform.localEulerAngles += angles;
        }
    }

    public static void ResetCameras() {
        currentControls.ResetCameras();
    }

    public static Controls GetCurrentControls(){
        return currentControls;
    }

    public static Camera GetActiveCamera(){
        return currentControls.ActiveCamera;
    }

}
