using UnityEngine;

/// <summary>
/// Base class for everything the user can select. It holds the director that receives the results.
/// </summary>
public abstract class AbstractSelectable : MonoBehaviour {

    protected Director director;
    
	/**
     * This method is triggered through a user's [Press OR Linger] selection.
     * NOTE: this method must be overriden in any class extending Selectable.
     */
    public virtual void OnActivate()
    {

    }

    /**
     * Adds or removes focus upon hover
     */
    public virtual void ToggleFocus(bool animate)
    { 
 
    }
}
