/*
 * Treats the object it is attached to as a flat map that sits in front of the camera. One-finger
 * drags pan the map and two-finger pinches zoom it. UpdateDelegates reads the current control
 * scheme from CameraOperator and wires the inherited reset, enter, exit, drag, two-press and
 * change delegates to the matching private handlers, so it has to run again whenever the controls
 * change. Normal and gyro controls reset the map at a fixed origin, turn it toward the active
 * camera and rescale it. Cardboard controls instead place it nine units along the headset's
 * flattened forward direction, and drags and pinches do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeMap : GameMode {

    private GameObject map;
    /// <summary>
    /// Reset position of the map; ResetCardboard places the map along a ray at the same distance of
    /// nine, and ZoomMap uses nine as its upper bound.
    /// </summary>
    private Vector3 mapOrigin = new Vector3(0, 0, 9);
    /// <summary>
    /// MapLookAt applies this after LookAt as an extra 90 degree turn about the x axis.
    /// </summary>
    private Vector3 mapRotationOffset = new Vector3(90, 0, 0);

	// ---Setup and Delegate Updating---
	
    void Start () {
        // The map is only assigned here, and the reset methods check it for null in case they run
        // before Start.
        map = this.gameObject;
	}

    public override void UpdateDelegates()
    {
        Controls controlState = CameraOperator.GetCurrentControls();
        // Each branch tests the controls type; controls of any other type leave the delegates as
        // they were.
        if (controlState is ControlsNormal)
        {
            resetDelegate = new ResetDelegate(ResetNormal);
            enterDelegate = new ResetDelegate(Enter);
            exitDelegate = new ResetDelegate(DoNothing);
            dragDelegate = new DragDelegate(DragNormal);
            twoPressDelegate = new TwoPressDelegate(TwoPressNormal);
            changeDelegate = new ChangeDelegate(ResetNormal);
        }
        else if (controlState is ControlsGyro)
        {
            resetDelegate = new ResetDelegate(ResetNormal);
            // These are multicast: entering in gyro mode first stops the gyro updater and then
            // moves the camera node, and exiting turns the updater back on.
            enterDelegate = new ResetDelegate(LockGyro);
            enterDelegate += new ResetDelegate(Enter);
            exitDelegate = new ResetDelegate(UnlockGyro);
            dragDelegate = new DragDelegate(DragNormal);
            twoPressDelegate = new TwoPressDelegate(TwoPressNormal);
            changeDelegate = new ChangeDelegate(ResetNormal);
            // A control change while in gyro mode both resets the map and locks the gyro again.
            changeDelegate += new ChangeDelegate(LockGyro);
        }
        else if (controlState is ControlsCardboard)
        {
            resetDelegate = new ResetDelegate(ResetCardboard);
            enterDelegate = new ResetDelegate(Enter);
            // Enter runs before ResetCardboard, so the camera node is already at the origin that
            // the placement ray starts from.
            enterDelegate += new ResetDelegate(ResetCardboard);
            exitDelegate = new ResetDelegate(DoNothing);
            dragDelegate = new DragDelegate(DoNothing);
            twoPressDelegate = new TwoPressDelegate(DoNothing);
            changeDelegate = new ChangeDelegate(ResetCardboard);
        }
    }

	// ---Reset Handling Methods---

    private void ResetNormal()
    {
        if (map != null)
        {
            map.transform.position = mapOrigin;
            MapLookAt(CameraOperator.GetActiveCamera().transform);
            ScaleMapToScreen(CameraOperator.GetActiveCamera());
        }
    }

    private void ResetCardboard()
    {
        if (map != null)
        {
            map.transform.position = mapOrigin;
            GameObject csl = GameObject.Find("Dive_Camera");
            // The forward direction is flattened onto the horizontal plane. A camera facing (0,
            // -0.5, 0.8) gives (0, 0, 0.8), and the ray normalizes this, so the map lands nine
            // units out at height zero whatever the head pitch.
            Vector3 arrowDir = new Vector3(csl.transform.forward.x, 0f, csl.transform.forward.z);
            Ray ray = new Ray(new Vector3(0f, 0f, 0f), arrowDir);
            map.transform.position = ray.GetPoint(9);
            MapLookAt(csl.transform);
        }
    }

    private void Enter()
    {
        CameraOperator.SetPositionCameraNode(new Vector3(0f, 0f, 0f));
    }

    private void UnlockGyro()
    {
        ControlsGyro temp = CameraOperator.GetCurrentControls() as ControlsGyro;
        // The cast expects gyro controls; UpdateDelegates wires this method and LockGyro only in
        // its gyro branch.
        temp.SetUpdater(true);
    }

    private void LockGyro()
    {
        ControlsGyro temp = CameraOperator.GetCurrentControls() as ControlsGyro;
        temp.SetUpdater(false);
    }

	// ---Coordinate and Zoom Map Mechanisms---

    private void DragNormal(Press press)
    {
        // Drag distance is scaled by the touch's own delta time. A 100 pixel move over 0.02 s
        // requests a pan of 2 units before clamping.
        Vector2 deltaPosition = press.DeltaPosition;
        PanMap(deltaPosition.x * press.DeltaTime, deltaPosition.y * press.DeltaTime);
    }

    private void TwoPressNormal(Press press1, Press press2)
    {
        // Subtracting this frame's delta recovers each finger's previous position, so delta is
        // positive when the fingers move together. Fingers that were 200 pixels apart and are now
        // 160 apart give ZoomMap(10).
        Vector2 originalPosition1 = press1.Position - press1.DeltaPosition;
        Vector2 originalPosition2 = press2.Position - press2.DeltaPosition;
        float originalDistanceBetweenFingers = (originalPosition1 - originalPosition2).magnitude;
        float currentDistanceBetweenFingers = (press1.Position - press2.Position).magnitude;
        float delta = originalDistanceBetweenFingers - currentDistanceBetweenFingers;
        ZoomMap(delta * 0.25f);
    }

    private void ScaleMapToScreen(Camera camera)
    {
        //Determine whether width or height is greater
        if (map != null)
        {
            // Compares the screen aspect with the map's half-width to half-height ratio to choose
            // which dimension to fit.
            if (camera.aspect > (map.GetComponent<Renderer>().bounds.extents.x / map.GetComponent<Renderer>().bounds.extents.y))
            {
                //Scale map's height to match camera height
                float radians = camera.fieldOfView * Mathf.Deg2Rad;
                float widthHalfAngle = 2 * Mathf.Atan(Mathf.Tan(radians / 2) * camera.aspect);
                float widthAngle = widthHalfAngle * Mathf.Rad2Deg;
                float mapZDistance = Mathf.Abs(map.transform.localPosition.z - camera.transform.localPosition.z);
                float visibleCameraWidth = mapZDistance * Mathf.Tan(radians / 2);
                float newMapScaleFactor = visibleCameraWidth / map.GetComponent<Renderer>().bounds.extents.y;
                // The factor multiplies the current scale, and the renderer bounds already include
                // that scale, so the resulting half-height equals the visible width. A second
                // reset at the same distance gives a factor of 1.
                map.transform.localScale = map.transform.localScale * newMapScaleFactor;
            }
            else
            {
                //Scale map's width to match camera width
                float radians = camera.fieldOfView * Mathf.Deg2Rad;
                float heightHalfAngle = 2 * Mathf.Atan(Mathf.Tan(radians / 2) * camera.aspect);
                float heightAngle = heightHalfAngle * Mathf.Rad2Deg;
                float mapZDistance = Mathf.Abs(map.transform.localPosition.z - camera.transform.localPosition.z);
                float visibleCameraHeight = mapZDistance * Mathf.Tan(heightHalfAngle / 2);
                float newMapScaleFactor = visibleCameraHeight / map.GetComponent<Renderer>().bounds.extents.x;
                map.transform.localScale = map.transform.localScale * newMapScaleFactor;
            }
        }
    }

    private void PanMap(float unfixedX, float unfixedZ)
    {
        //Clamp to limit panning to within ([-2, -2], [2, 2])
        float clampedDeltaX = Mathf.Clamp(unfixedX, -2 - map.transform.position.x, 2 - map.transform.position.x);
        float clampedDeltaZ = Mathf.Clamp(unfixedZ, -2 - map.transform.position.y, 2 - map.transform.position.y);

        // Both deltas are negated and applied along the map's own local axes.
        map.transform.Translate(new Vector3(-clampedDeltaX, 0, -clampedDeltaZ));
    }

    private void ZoomMap(float unfixedZoom)
    {
        //Clamp to limit zooming to between 3 and 9 in the z direction
        float clampedZoom = Mathf.Clamp(unfixedZoom, 3 - map.transform.position.z, 9 - map.transform.position.z);
        map.transform.Translate(new Vector3(0, -1 * clampedZoom, 0));
    }

    private void MapLookAt(Transform t)
    {
        // LookAt must come first, because Rotate adds the offset relative to the orientation that
        // LookAt produces.
        map.transform.LookAt(t);
        map.transform.Rotate(mapRotationOffset);
    }
}
