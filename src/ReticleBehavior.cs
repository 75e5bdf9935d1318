/*
 * Draws a gaze progress reticle from four quarter-arc children that slide from the corners toward
 * the center as SetPercentage goes from 0 to 1. Reveal and Hide toggle the child renderers and the
 * IsActive flag, and SetPercentage moves the arcs only while the reticle is active.
 */
using UnityEngine;
using System.Collections;

public class ReticleBehavior : MonoBehaviour {

    private bool isActive;
    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
        }
    }

    GameObject upperLeft;
    GameObject upperRight;
    GameObject lowerRight;
    GameObject lowerLeft;
    /// <summary>
    /// Renderers of the direct children, gathered once in Start.
    /// </summary>
    ArrayList componentArcs = new ArrayList();

	// ---Setup---

	void Start () {
        upperLeft = GameObject.Find("QuarterArcTopLeft");
        upperRight = GameObject.Find("QuarterArcTopRight");
        lowerRight = GameObject.Find("QuarterArcBottomRight");
        lowerLeft = GameObject.Find("QuarterArcBottomLeft");

        foreach (Transform child in this.gameObject.transform)
        {
            componentArcs.Add(child.GetComponent<Renderer>());
        }

        // Start hides the reticle first, so the arcs stay where they are until Reveal makes it
        // active.
        Hide();
        SetPercentage(0);
	}

	// ---Reveal and Hide Mechanisms---

    public void Reveal()
    {
        IsActive = true;
        foreach (Renderer arc in componentArcs)
        {
            arc.enabled = true;
        }
    }

    public void Hide()
    {
        IsActive = false;
        foreach (Renderer arc in componentArcs)
        {
            arc.enabled = false;
        }
    }

  	// ---Increment Positions of the Reticle---

    public void SetPercentage(float i)
    {

        if (isActive)
        {
            float radiusExtents = 1;

            // At i = 0 the upper-left arc sits at (-1, 1), at 0.5 at (-0.5, 0.5), and at 1 all
            // four arcs meet at the origin.
            upperLeft.transform.localPosition = new Vector3(-radiusExtents + (radiusExtents*i), (radiusExtents - (radiusExtents*i)), 0);
            upperRight.transform.localPosition = new Vector3((radiusExtents - (radiusExtents*i)), (radiusExtents - (radiusExtents*i)), 0);
            lowerLeft.transform.localPosition = new Vector3(-radiusExtents + (radiusExtents*i), -radiusExtents + (radiusExtents*i), 0);
            lowerRight.transform.localPosition = new Vector3(radiusExtents - (radiusExtents*i), -radiusExtents + (radiusExtents*i), 0);
        }
    }
}
