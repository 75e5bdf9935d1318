/*
 * Positions and scales a content panel inside its sphere every frame and toggles its fade
 * animations. Each Update places the parent on a circle at 0.8 or 0.9 times the grandparent's
 * sphere collider radius, at the parent's own yaw. It scales the panel by 1.7 under cardboard, by
 * 1.3 in landscape, and otherwise back to its start scale. ShowContent flips between shown and
 * hidden, fires opposite fades on the panel and on the Animator under "Panel", and keeps the
 * SelectableContent flag in step.
 */
using UnityEngine;

public class UIContentManager : MonoBehaviour
{
    private bool isContentDisplayed;
    private Animator contentAnim;
    private Animator buttonAnim;
    private Vector3 originalScale;
    private ScreenOrientation currentOrientation;

    void Start()
    {
        currentOrientation = Screen.orientation;
        // Captured once, so the multipliers below apply to the starting scale each frame instead
        // of compounding.
        originalScale = this.transform.localScale;
    }

    void Update()
    {
        updateUISize();
    }

    void updateUISize()
    {
        currentOrientation = Screen.orientation;

        if ((CameraOperator.GetCurrentControls() is ControlsCardboard))
        {
            this.transform.parent.localPosition = getOptimalPosition(this.transform.parent.localEulerAngles.y, 0.8f);
            this.transform.localScale = new Vector3(originalScale.x * 1.7f, originalScale.y * 1.7f, originalScale.z * 1.7f);
        }
        else if (!(CameraOperator.GetCurrentControls() is ControlsCardboard) && (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight))
        {
            this.transform.parent.localPosition = getOptimalPosition(this.transform.parent.localEulerAngles.y, 0.8f);
            this.transform.localScale = new Vector3(originalScale.x * 1.3f, originalScale.y * 1.3f, originalScale.z * 1.3f);
        }
        else
        {
            //reset back to normal
            this.transform.parent.localPosition = getOptimalPosition(this.transform.parent.localEulerAngles.y, 0.9f);
            this.transform.localScale = originalScale;
        }
    }

    void Awake()
    {
        contentAnim = GetComponent<Animator>();
        buttonAnim = GameObject.Find("Panel").GetComponentInChildren<Animator>();

    }

    private Vector3 getOptimalPosition(float angle, float distance)
    {
        float radius = this.transform.parent.parent.GetComponent<SphereCollider>().radius * distance;
        // Sine gives x and cosine gives z, so a yaw of 0 points along +z. A radius of 10 at
        // distance 0.8 gives 8, and a yaw of 90 places the parent at (8, 0, 0).
        float xValue = Mathf.Sin(Mathf.Deg2Rad * angle) * radius;
        float zValue = Mathf.Cos(Mathf.Deg2Rad * angle) * radius;
        return new Vector3(xValue, 0, zValue);
    }

    public void ShowContent()
    {
        if (!isContentDisplayed)
        {
            contentAnim.SetTrigger("FadeIn");
            buttonAnim.SetTrigger("FadeOut");
            isContentDisplayed = true;
            SelectableContent sc = GetComponent<SelectableContent>();
            // The selected flag lets SelectableContent.OnActivate call back here to close the
            // panel.
            sc.setSelected();
        }
        else
        {
            contentAnim.SetTrigger("FadeOut");
            buttonAnim.SetTrigger("FadeIn");
            isContentDisplayed = false;
            this.GetComponent<SelectableContent>().setNotSelected();
        }
    }

    public void HideContent()
    {
        // Only closes the panel; when it is already hidden, no triggers fire.
        if (isContentDisplayed)
        {
            contentAnim.SetTrigger("FadeOut");
            buttonAnim.SetTrigger("FadeIn");
            isContentDisplayed = false;
            this.GetComponent<SelectableContent>().setNotSelected();
        }
    }
}
