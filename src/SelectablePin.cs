/*
 * Pin that switches the Director to its destination sphere when activated.
 */
using UnityEngine;

public class SelectablePin : Selectable {

    public GameModeSphere destinationScene;

    public override void OnActivate()
    {
        director.SwitchScene(destinationScene);
    }
}
