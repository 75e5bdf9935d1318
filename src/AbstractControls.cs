using UnityEngine;

/// <summary>
/// This class serves as the interface to the Controls classes.
/// Subscene and embedding scripts should reference this object.
/// </summary>
public abstract class AbstractControls : MonoBehaviour {

    public GameObject container;
    /// <summary>
    /// Each subclass fills this in Start; the Controls methods assume it is set.
    /// </summary>
    protected Camera[] cameras;

    public virtual void EnterMode() {}
    public virtual void ExitMode() {}

    public virtual void ResetCameras(){}

}
