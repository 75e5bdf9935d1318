/*
 * Builds the information panels that sit around one viewing sphere when the scene loads. Awake
 * reads the sphere's GameModeSphere component and collider radius. If a template prefab is set, it
 * picks a fixed pair of title-and-text entries by the exact name of this GameObject.
 * getOptimalPosition places each entry on a horizontal ring inside the collider, createNewContent
 * spawns it and registers it with the sphere, and setParameters fills it in. A GameObject whose
 * name matches none of the listed places gets no panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateContent : MonoBehaviour {
    /// <summary>
    /// Prefab copied once per panel. When it is left unassigned, Awake creates nothing, but it
    /// still reads the sphere component and the radius.
    /// </summary>
    public GameObject UITemplate;       // The UI prefab to instantiate
    /// <summary>
    /// Radius of this object's SphereCollider in its own local units. This is the same space the
    /// panels are positioned in, because they become children of this transform.
    /// </summary>
    private float sphereRadius;
    /// <summary>
    /// The sphere mode on the same GameObject; each created panel is reported to it through
    /// ContentAdded.
    /// </summary>
    private GameModeSphere sphere;
	// Use this for initialization
	void Awake () {
        // Both lookups must come before any panel is made. createNewContent calls into sphere, and
        // getOptimalPosition reads sphereRadius, so a later lookup would leave a null component or
        // a radius of zero that stacks every panel at the centre. Running in Awake lets the panels
        // exist before any Start method in the scene runs.
        sphere = this.gameObject.GetComponent<GameModeSphere>();
        sphereRadius = this.transform.GetComponent<SphereCollider>().radius;
        
        // Without a template nothing can be instantiated, so the whole placement block is skipped.
        if(UITemplate != null)
        {
            // Names are compared exactly, including case and spaces. Several separate if/else
            // chains follow, but each tests a distinct name, so at most one branch runs for a
            // given object.
            if (this.name == "Independence Indoors")
            {
                // Each panel passes the same angle twice: once to getOptimalPosition for where it
                // sits, and once as the Y rotation so it turns to match that spot. Scale is one
                // and smallContent is false in every call here.
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(102f), new Vector3(0, 102, 0), false);
                // The image path is empty in every call, so setParameters leaves the template's
                // Image sprite as it is.
                setParameters(myContent1, "Courtroom", "", "The courtroom is on the first floor of Independence Hall. The Supreme Court of Pennsylvania sat in this room in the 1700's.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(275), new Vector3(0, 275, 0), false);
                setParameters(myContent2, "Courtroom", "", "From 1790 to 1800 Philadelphia was the Capital of the United States. During that time, city, county, and state government offices were all on the same block of Chestnut Street.");
          
            }
            else if (this.name == "Independence Outdoors")
            {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(287), new Vector3(0, 287, 0), false);
                setParameters(myContent1, "Independence Hall", "", "Independence Hall is the birthplace of America. The Declaration of Independence and U.S. Constitution were both debated and signed inside this building.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(103), new Vector3(0, 103, 0), false);
                setParameters(myContent2, "Independence Hall", "", "George Washington is the only president of the U.S. to have never served in Washington D.C. He served in New York City and Philadelphia but left office before D.C. was completed.");



            }
            else if (this.name == "Liberty Bell") {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(237), new Vector3(0, 237, 0), false);
                setParameters(myContent1, "Liberty Bell", "", "No one recorded when or why the Liberty Bell first cracked, but the most likely explanation is that a narrow split developed in the early 1840's after nearly 90 years of hard use.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(102), new Vector3(0, 102, 0), false);
                setParameters(myContent2, "Liberty Bell", "", "The Justice Bell is an early replica of the Liberty Bell. Ordered during the Women’s Suffrage Movement by Katharine Ruschenberger, it traveled all over as a symbol of suffrage.");
            }
            

            // This chain starts a new if rather than continuing the else-if; the names it checks
            // differ from the earlier ones, so still only one branch can match.
            if (this.name == "Mather Gorge")
            {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(102f), new Vector3(0, 102, 0), false);
                setParameters(myContent1, "Mather Gorge", "", "The heart of the Potomac Gorge is also known as Mather Gorge, named after Stephen T. Mather, first director of the National Park Service.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(222), new Vector3(0, 222, 0), false);
                setParameters(myContent2, "Mather Gorge", "", "Rapid snow melts and heavy rains have caused floods at Great Falls Park. Floods have helped to create the unique natural environment in the park.");
           
            }
            else if (this.name == "Fishermans Eddy")
            {
                // Angles need not be round numbers. With a collider radius of 10, an angle of 62
                // gives about (7.9, 0, 4.2).
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(62f), new Vector3(0, 62, 0), false);
                setParameters(myContent1, "Fisherman's Eddy", "", "Most of the park's 800 acres are forested. Throughout the year, over 150 different species of birds can be seen at Great Falls Park.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(222), new Vector3(0, 222, 0), false);
                setParameters(myContent2, "Fisherman's Eddy", "", "Water temperatures in the Potomac can drop to freezing and ice will form along the banks. However, the water is moving too quickly through the Great Falls to completely freeze over.");
                

            }
            else if (this.name == "Patowmack")
            {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(122f), new Vector3(0, 122, 0), false);
                setParameters(myContent1, "Patowmack Canal", "", "Thousands of boats locked through the Patowmack Canal at Great Falls, carrying flour, whiskey, tobacco, and iron downstream; carrying cloth, hardware, firearms, and other manufactured products upstream.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(302), new Vector3(0, 302, 0), false);
                setParameters(myContent2, "Patowmack Canal", "", "George Washington started the Patowmack Canal Company at Great Falls. The canal took seventeen years to build, and was one of the first canals built in the United States.");
            }



            if (this.name == "Forest")
            {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(222), new Vector3(0, 222, 0), false);
                setParameters(myContent1, "Mount Rainier", "", "On a clear day, you can see the tip of Mount Hood, in northern Oregon, from Paradise Meadows.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(102), new Vector3(0, 102, 0), false);
                setParameters(myContent2, "Mount Rainier", "", " From various locations around the park you can see four other Cascade volcanoes: Mount Saint Helens, Mount Adams, Mount Baker, and Glacier Peak.");
                

            }
            else if (this.name == "Rocky Terrain")
            {
                // Angles above 360 wrap around. 382 gives the same sine and cosine as 22, and a
                // 382 degree Y turn ends where a 22 degree turn does, so this panel is placed and
                // faced as if the angle were 22.
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(382), new Vector3(0, 382, 0), false);
                setParameters(myContent1, "Mount Rainier", "", "1,122 inches, or 93.5 feet (28.5 meters), of snow fell at Paradise over the winter of 1971-1972, setting the world record at the time for measured snowfall in a single year.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(250), new Vector3(0, 250, 0), false);
                setParameters(myContent2, "Mount Rainier","", "At 14,410 feet, Mount Rainier is the highest peak in the Cascade Range.");
                

            }
            else if (this.name == "Snow")
            {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(122), new Vector3(0, 122, 0), false);
                setParameters(myContent1, "Mount Rainier", "", "About 5,600 years ago the summit and northeast face of Mount Rainier fell away in a massive landslide accompanied by volcanic explosions.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(272), new Vector3(0, 272, 0), false);
                setParameters(myContent2, "Mount Rainier", "", "Mount Rainier is an active volcano that last erupted approximately 150 years ago.");
               

            }


            if (this.name == "Alcatraz Outside")
            {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(72), new Vector3(0, 72, 0), false);
                setParameters(myContent1, "Alcatraz", "", "The first prison on Alcatraz Island was built by the U.S. Army and was located near the dock. It was demolished after a new military prison was opened at the top of the island in 1914.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(222), new Vector3(0, 222, 0), false);
                setParameters(myContent2, "Alcatraz", "", "Alcatraz Island, originally called ALCATRACES, was named after the Brown Pelican seen in the area by Spanish explorers.");
            }
            else if (this.name == "Cell Block")
            {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(102), new Vector3(0, 102, 0), false);
                setParameters(myContent1, "Cell Block", "", "Originally the island was a barren piece of sandstone rock. Soil and plants were introduced by the U.S. Army as they built the first U.S. fort on the West Coast, beginning in the 1850s");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(387), new Vector3(0, 387, 0), false);
                setParameters(myContent2, "Alcatraz", "", "In 1895 19 members of the Hopi Tribe were imprisoned by the U.S. Army on Alcatraz Island for resisting policies to 'Americanize' their children.");
            }
            else if (this.name == "Operating Room")
            {
                GameObject myContent1 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(270), new Vector3(0, 270, 0), false);
                setParameters(myContent1, "Operating Room", "", "Classified as a concentration model, where difficult-to-manage prisoners from other institutions would be concentrated under one roof, Alcatraz served as an experiment.");
                GameObject myContent2 = createNewContent("Content-Sample", new Vector3(1, 1, 1), getOptimalPosition(122), new Vector3(0, 122, 0), false);
                setParameters(myContent2, "Operating Room", "", "U.S. Penitentiary Alcatraz had a complete hospital in the cellhouse which was staffed by medical personnel from the Public Health Service in San Francisco.");
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    // Takes in a name of the UI and its scale, position and rotation
    GameObject createNewContent(string name, Vector3 scale, Vector3 position, Vector3 rotation, bool smallContent)
    {
        GameObject content;
        // Instantiate returns an Object, so the cast yields the new GameObject copy of the
        // template.
        content = GameObject.Instantiate(UITemplate) as GameObject;
        // Parenting happens before localScale and localPosition are set, so those values are
        // relative to this sphere and the panels follow it when it moves or scales.
        content.transform.parent = this.transform;
        content.transform.localScale = scale;
        content.name = name;

        content.transform.localPosition = new Vector3(position.x, position.y, position.z);
        // Rotate with three numbers turns about the panel's own axes. The Y angle is therefore
        // added on top of whatever rotation the copy already has after parenting.
        content.transform.Rotate(rotation.x,rotation.y,rotation.z);
        // The sphere counts every panel created here, so each matching name registers two pieces
        // of content.
        sphere.ContentAdded();
        return content;
        
    }

    // Set the parameters of the UI component
    void setParameters(GameObject go, string title, string imagePath, string text)
    {
        // GetComponentsInChildren includes the root object and all deeper descendants, and by
        // default skips inactive ones. Every object whose name matches is updated, not just the
        // first one.
        Transform[] allChildren = go.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            if (child.name == "Title")
            {
                // A child named Title is expected to carry a UI Text component.
                child.GetComponent<Text>().text = title;
            }
            else if (child.name == "Image")
            {
                // An empty image path passes over this child alone.
                if (imagePath == string.Empty)
                {
                    continue;
                }
                // Resources.Load looks the path up under a Resources folder, without a file
                // extension. An unknown path yields null, which clears the sprite.
                Sprite mySprite = Resources.Load<Sprite>(imagePath);
                child.GetComponent<Image>().sprite = mySprite;
            }
            else if(child.name == "Text")
            {
                // A child named Text is expected to carry a UI Text component to receive the body
                // copy.
                child.GetComponent<Text>().text = text;
            }
        }
    }

    /// <summary>
    /// Turns an angle in degrees into a point on a horizontal circle at nine tenths of the collider
    /// radius, which keeps the panels just inside the sphere. 0.0174532925 is pi over 180,
    /// converting degrees to radians. Sine feeds X and cosine feeds Z, so 0 degrees points along
    /// local +Z and 90 points along +X. For a radius of 10, an angle of 102 gives about (8.8, 0,
    /// -1.9).
    /// </summary>
    Vector3 getOptimalPosition(float angle)
    {
        float radius = sphereRadius * 0.9f;
        float newX = Mathf.Sin(0.0174532925f * angle) * radius;
        float newZ = Mathf.Cos(0.0174532925f * angle) * radius;
        // Y is fixed at zero, so every panel sits at the height of the sphere's centre.
        return new Vector3(newX, 0, newZ);
    }
}
