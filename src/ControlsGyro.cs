/*
 * The Gyro scheme drives the cameras on "Simple Camera" every frame through a swappable updater
 * delegate: EnterMode installs ActiveUpdate, and ExitMode installs the no-op DoNothing, so Update
 * always has something to call. In the Windows or macOS editor, mouse axes rotate the camera. On
 * other platforms, every camera copies the rotation of the "Dive_Camera" object.
 */
using UnityEngine;


/// <summary>
/// Gyro mode should be heavily influenced by Cardboard Mode.
/// In fact, the overall goal was to simulate Cardboard mode.
/// </summary>
public class ControlsGyro : Controls {
    
    private GameObject diveCamera;
    
    private delegate void Updater();
    private Updater updater;

    private float rotationY = 0F;

    private float sensitivityX = 15F;
    private float sensitivityY = 15F;

    private float minimumX = -360F;
    private float maximumX = 360F;

    private float minimumY = -90F;
    private float maximumY = 90F;

    private void Start() {
        if (container == null) {
            container = GameObject.Find("Simple Camera");
        }

        diveCamera = GameObject.Find("Dive_Camera");

        // Setup cameras
        cameras = container.GetComponents<Camera>();

        // ExitMode also assigns the no-op updater, so the first Update call has a delegate to
        // invoke.
        ExitMode();
    }

    public override void EnterMode() {
        base.EnterMode();
        CameraOperator.ToggleReticle(false);

        SetUpdater(true);
        fader.transform.parent = this.transform;
    }

    public override void ExitMode() {
        base.ExitMode();

        SetUpdater(false);
    }

    private void Update() {
        updater();
    }

    public void SetCameraRotation(Quaternion angle) {
        foreach(Camera camera in cameras) {
            camera.transform.rotation = angle;
        }
    }

    public void SetCameraRotation(Vector3 angle) {
        foreach(Camera camera in cameras) {
            camera.transform.localEulerAngles = angle;
        }
    }

    public void SetUpdater(bool on) {
        if (on) {
            updater = new Updater(ActiveUpdate);
        } else {
            updater = new Updater(DoNothing);
        }
    }

    private void ActiveUpdate() {
        Camera camera = cameras[0];

		if (Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.OSXEditor ) {
			// Authentic to Unity documentation. No bearing on operation
			float rotationX = camera.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			
			// Pitch accumulates across frames and is clamped to the range -90 to 90. For example,
			// 80 plus a mouse delta of 1 times sensitivity 15 gives 95, which is clamped to 90.
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

			// Pitch is negated so that moving the mouse up tilts the view upward.
			SetCameraRotation(new Vector3(-rotationY, rotationX, 0));
		} else {
			SetCameraRotation(diveCamera.transform.rotation);
		}
    }
}
