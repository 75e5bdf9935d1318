/*
 * Content pin that toggles the content panel of the UIContentManager on itself or a parent, but
 * only under cardboard controls; HideContent closes the panel in any mode.
 */
using UnityEngine;

public class SelectableContentPin : Selectable {

    private UIContentManager uicm;
    private GameObject parentSphere;

	void Start () {
        uicm = this.GetComponentInParent<UIContentManager>();
        parentSphere = this.transform.parent.gameObject;
	}

    public override void OnActivate()
    {
        if (CameraOperator.GetCurrentControls() is ControlsCardboard)
        {
            uicm.ShowContent();
        }
    }

    public void HideContent()
    {
        uicm.HideContent();
    }
}
