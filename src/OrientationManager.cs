/*
 * Switches the screen between a fixed left landscape orientation when locked and automatic
 * rotation otherwise.
 */
using UnityEngine;

public class OrientationManager : MonoBehaviour {

    public static void OrientationLock(bool locker){
        if (locker) // lock orientation!
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
        }
    }
}
