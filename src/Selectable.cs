/*
 * Base class for gaze- and click-selectable objects. It finds the Director by name on Start,
 * allows linger selection by default, and logs a message when a subclass does not override
 * OnActivate.
 */
using UnityEngine;

public class Selectable : AbstractSelectable {
    
    protected bool allowLingerSelect = true;

    public bool IsLingerSelectable()
    {
        return allowLingerSelect;
    }

	// ---Setup---

	void Start () {
        director = GameObject.Find("Director").GetComponent<Director>();
	}

    public override void OnActivate()
    {
        Debug.Log("You need to implement onActivate() in a subclass to implement actual behavior.");
    }

    public override void ToggleFocus(bool animate)
    {
    }
}
