using UnityEngine;

public class SelectableContent : Selectable {

    private bool isSelected;

    void Start()
    {
        // Content panels open only by tap or click, never by gaze.
        allowLingerSelect = false;
    }

    public void setSelected()
    {
        isSelected = true;
    }

    public void setNotSelected()
    {
        isSelected = false;
    }

    public override void OnActivate()
    {

        // cardboradMode is handled by SelectableContentPin, switching scenes makes this unecessary.
        if (!(CameraOperator.GetCurrentControls() is ControlsCardboard) && isSelected)
        {
            this.GetComponent<UIContentManager>().ShowContent();
            isSelected = false; // Added to ensure that only one selectable is active at a time
        }
        
    }
}
