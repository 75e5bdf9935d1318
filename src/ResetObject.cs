/*
 * When activated, clears the score through the Director and switches to the sphere on the object
 * named "Park Navigation".
 */
using UnityEngine;

public class ResetObject : Selectable{

    private GameModeSphere navigationSphere;

    public override void OnActivate()
    {
        director.ResetScore();
        ShowParkOptions();
    }

    private void ShowParkOptions()
    {
        // The sphere is looked up by name on every activation.
        navigationSphere = GameObject.Find("Park Navigation").GetComponent<GameModeSphere>();
        director.SwitchScene(navigationSphere);
    }

    public void updateLocation()
    {
    }
}
