using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Routes input to the current scene, switches scenes with a fade, and keeps the buttons, score box
/// and orientation lock in step with the control mode.
/// </summary>
public class Director : MonoBehaviour {

    public Text scoreText;              // Displays the score counter
    public GameObject box;              // Black UI Panel that informs the player about current scores and icons above score
    public GameModeSphere initialSphere;  // Represents the first scene that we enter
    private bool fading;                // Checks to see if we are currently fading between scenes

    private GameModeSphere navigationSphere;
	/// <summary>
	/// Static, so the current scene is shared across Director instances and outlives this one.
	/// </summary>
	private static GameMode currentScene;                  // Tells us which scene we are currently in
	public GameModeMenu menuScreen;
	private GameModeMenu parkOptionsScreen;             // The park options screen that currently exists within Independence

    public GameObject fader;                           // The GameObject that we enable/disable to create fade effects between scenes
    public GameObject resetter;

    // Fields for Settings
    private bool keepScore = true;
    private bool displayMenuScreen = true;
    /// <summary>
    /// The mode ids 1 to 3 are compared only against defaultControls in Start.
    /// </summary>
    private int defaultControls = NORMAL_CONTROLS;

    private ArrayList resetObjects = new ArrayList();

    // List the different camera modes
    private static int NORMAL_CONTROLS = 1;
    private static int GYRO_CONTROLS = 2;
    private static int CARDBOARD_CONTROLS = 3;

    // Camera Controls
    private ControlsNormal cameraNormal;
    private ControlsGyro cameraGyro;
    private ControlsCardboard cameraCardboard;

    // Set up our buttons
    private GameObject buttonMap;
    private GameObject buttonFinger;
    private GameObject buttonGyro;
    private GameObject buttonCardboard;
    private GameObject buttonMenu;
    private GameObject buttonHome;

    // Variables to keep track of our camera
    private Vector3 normalPosition;
    /// <summary>
    /// Local position of the score box in Cardboard mode. The non-Cardboard position is captured
    /// from the box in Start.
    /// </summary>
    private Vector3 cardboardPosition = new Vector3(-250, 130, 1);

    private GameObject mainUI;          // Keep track of our UI

    // Getter functions for public use
    public Controls ControlsNormal { get { return cameraNormal; } }
    public Controls ControlsGyro { get { return cameraGyro; } }
    public Controls ControlsCardboard { get { return cameraCardboard; } }

	// Keyboard Commands for Camera Controls
	public void KeypressEvent(string key)
	{
        // Speed up the scene controls if we are in a scene, play with normal speed if we are in menu
        float scaleFactor = 0.5f;
        // Scene drags use 100 pixels per key press and menu drags use 0.5, so one key press moves
        // a comparable amount in each.
        if (currentScene is GameModeSphere)
        {
            scaleFactor = 100;
        }

        // Keybinding to switch control Modes
        if ("v".Equals(key))
		{
			// Toggles between touch and tilt only. From Cardboard mode, this switches to touch.
			if (!(CameraOperator.GetCurrentControls() is ControlsNormal))
			{
				SwitchControls(this.ControlsNormal);
			}
			else
			{
				SwitchControls(this.ControlsGyro);
			}
		}

		// Keybinding to move content around via finger drag
		else if ("d".Equals(key))
		{
            Press press = new Press(new Vector2(0,0), new Vector2(-1*scaleFactor,0), 1);
			DragEvent(press);
		}

		else if ("a".Equals(key))
		{
            Press press = new Press(new Vector2(0, 0), new Vector2(1 * scaleFactor, 0), 1);
            DragEvent(press);
		}

		else if ("s".Equals(key))
		{
            Press press = new Press(new Vector2(0, 0), new Vector2(0, 1*scaleFactor), 1);
            DragEvent(press);
		}

		else if ("w".Equals(key))
		{
            Press press = new Press(new Vector2(0, 0), new Vector2(0, -1*scaleFactor), 1);
            DragEvent(press);
		}

		// Keybinding for pinch in
		else if ("c".Equals(key))
		{
            // The two presses move toward each other (one by -20, the other by +20), which
            // simulates a pinch for keyboard testing.
            Press press1 = new Press(new Vector2(1, 1), new Vector2(0, -20), 1);
            Press press2 = new Press(new Vector2(0, 0), new Vector2(0, 20), 1);
            TwoTouchEvent(press1, press2);
		}

		// Keybinding for pinch out
		else if ("e".Equals(key))
		{
            Press press1 = new Press(new Vector2(0, 20), new Vector2(1, 1), 1);
            Press press2 = new Press(new Vector2(0, -20), new Vector2(0, 0), 1);
            TwoTouchEvent(press1, press2);
		}
	}

	// click and drag event
	public void DragEvent(Press press)
	{
		// Touch input is ignored whenever the active controls do not allow touch.
		if (CameraOperator.GetCurrentControls().AllowTouch)
		{
			currentScene.OnDrag(press);
		}
	}

	public void TwoTouchEvent(Press press1, Press press2)
	{
		if (CameraOperator.GetCurrentControls().AllowTouch)
		{
			currentScene.OnTwoPress(press1, press2);
		}
	}

    // player clicks a selectable
    public void SelectEvent(Selectable selectable)
    {
        if (CameraOperator.GetCurrentControls().AllowTouch)
        {
            // change visual behaviour
            selectable.OnActivate();

            // sets the state of the content to selected
            currentScene.IsNewContent(selectable);

            // update score counter
            UpdateScoreText();
        }
    }

    // player has looked at selectable for 1.5 seconds
    public void LingerSelected(Selectable selectable)
    {
        if (CameraOperator.GetCurrentControls().AllowLinger)
        {
            // change visual behaviour
            selectable.OnActivate();

            // sets the state of the content to selected
            bool IsNewEvent = ((GameModeSphere)currentScene).IsNewContent(selectable);
			
			// update score counter if the collectable has been entered for the first time
			if(IsNewEvent && keepScore == true)UpdateScoreText();
        }
    }

    void UpdateScoreText()
    {
        // Example: with 3 of 8 facts seen, this shows "3 / 8".
        scoreText.text = currentScene.GetCounterValue() + " / " + currentScene.GetTotalContentNum();
    }

	public void CardboardTilt()
	{
		if (CameraOperator.GetCurrentControls() is ControlsCardboard)
		{
			SwitchControls(this.ControlsNormal);
		}
	}

	public void ClickMap()
	{
		SwitchScene(menuScreen);
	}

    public void ClickFinger()
    {
        SwitchControls(this.ControlsNormal);
    }

    public void ClickGyro()
    {
        SwitchControls(this.ControlsGyro);
    }

    public void ClickCardboard()
    {
        SwitchControls(this.ControlsCardboard);
    }

    // Initialize the reticle
    void Awake()
    {
		CameraOperator.Reticle = GameObject.Find("TargetIndicator").GetComponent<ReticleBehavior>() as ReticleBehavior;
    }

    public void ResetScore()
    {
        // Clears the count in every sphere, not just the current one, then hides any open panels.
        GameModeSphere[] cs = FindObjectsOfType(typeof(GameModeSphere)) as GameModeSphere[];
        foreach (GameModeSphere content in cs)
        {
            content.ResetScore();
        }

        // Go through each collectable and ensure that no UIs are shown
        SelectableContentPin[] collectables = FindObjectsOfType(typeof(SelectableContentPin)) as SelectableContentPin[];
        foreach(SelectableContentPin c in collectables)
        {
            c.HideContent();
        }

        UpdateScoreText();
    }
	
	// Use this for initialization
	void Start () {
        // Setup buttons
        buttonMap = GameObject.Find("ButtonMap");
        buttonFinger = GameObject.Find("ButtonRequestFinger");
        buttonGyro = GameObject.Find("ButtonRequestGyro");
        buttonCardboard = GameObject.Find("ButtonRequestCardboard");
		buttonMenu = GameObject.Find ("ButtonRequestParkMenu");
		buttonHome = GameObject.Find ("ButtonRequestHome");

		//Set up menu scenes
		menuScreen = GameObject.Find("MenuScreen").GetComponent<GameModeMenu>() as GameModeMenu;
        parkOptionsScreen = GameObject.Find("Park Options Menu").GetComponent<GameModeMenu>() as GameModeMenu;
        navigationSphere = GameObject.Find("Park Navigation").GetComponent<GameModeSphere>() as GameModeSphere;

        // Grab the reset objects
        foreach (GameObject obj in FindObjectsOfType(typeof(GameObject)))
        {
            if (obj.name == "Reset") resetObjects.Add(obj);
        }

        // Deactivate the different Secondary Menu Screens
        parkOptionsScreen.gameObject.SetActive(false);
        fader.SetActive(false);
        box.SetActive(false);
        // The box's starting position is recorded before any SwitchControls call moves it, so it
        // can be restored when leaving Cardboard.
        normalPosition = box.transform.localPosition;

        // Initialize Camera Controls
        cameraNormal = GameObject.Find("Cameras").GetComponent<ControlsNormal>() as ControlsNormal;
        cameraGyro =  GameObject.Find("Cameras").GetComponent<ControlsGyro>() as ControlsGyro;
        cameraCardboard = GameObject.Find("Cameras").GetComponent<ControlsCardboard>() as ControlsCardboard;

        // Initialize static camera node
        CameraOperator.cameraNode = GameObject.Find("Cameras");

        // Set up camera mode state
        if(defaultControls == GYRO_CONTROLS)
        {
            SwitchControls(cameraGyro);
        }
        else if (defaultControls == CARDBOARD_CONTROLS)
        {
            SwitchControls(cameraCardboard);
        }
        else
        {
            SwitchControls(cameraNormal);
        }

        // Set up scene state
        if(displayMenuScreen)
		{
            scoreText.text = "";
            box.SetActive(false);
			SwitchScene(menuScreen);
		}

        else if(displayMenuScreen == false)
        {
            menuScreen.Hide();
            SwitchScene(initialSphere);

            // Display box only if we are keep score
            if(keepScore) box.SetActive(true);
        }

		UpdateUIElements();
	}

    // Switches the screen between different scenes
    public void SwitchScene(GameMode scene)
    {
        // On the first call there is no previous scene, so there is no fade, no wait time and no
        // OnExit.
        if (currentScene != null)
        {
            // Keep score only if it is enabled
            if (scene != menuScreen && scene != navigationSphere)
            {
                if (keepScore) box.SetActive(true);
            }
            else
            {
                box.SetActive(false);
            }

            // Leaving a menu fades to black instantly; leaving a scene fades out over 0.4 s.
            if (!(currentScene is GameModeMenu))
            {
                fader.SetActive(true);
                StartCoroutine(FadeTo(1.0f, 0.4f));
            }
            else
            {
                fader.SetActive(true);
                StartCoroutine(FadeTo(1.0f, 0.0f));
            }

			// The new scene's wait time matches the fade: nearly zero after a menu, 0.4 s after a
			// scene. A menu left for another menu gets no wait time.
			if(currentScene is GameModeMenu)
			{
                if (scene is GameModeSphere)
                {
                    scene.SetWaitTime(0.01f);
                }
            }
            else
            {
                scene.SetWaitTime(0.4f);
            }

            // OnExit runs before currentScene is reassigned, so the old scene is the one that
            // receives it.
            currentScene.OnExit();
        }

        currentScene = scene;
		if(scene != menuScreen && keepScore)
            UpdateScoreText();

        // Delegates are rebuilt before OnEnter, because OnEnter calls enterDelegate.
        currentScene.UpdateDelegates();
        currentScene.OnEnter();

        UpdateUIElements();

        UpdateOrientationLock();
    }

    // Lerping between transparent to fade in or fade out
    IEnumerator FadeTo(float aValue, float time)
    {
        fading = true;
        float alpha = fader.transform.GetComponent<Renderer>().material.color.a;
        // t stops below 1, so the fader is left at the target alpha once the loop ends.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / time)
        {
            Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
            fader.transform.GetComponent<Renderer>().material.color = newColor;
            yield return null;
        }
        fader.transform.GetComponent<Renderer>().material.color = new Color(0, 0, 0, aValue);

        alpha = fader.transform.GetComponent<Renderer>().material.color.a;
        // Once the screen is almost black, a 0.4 s fade back in starts; the fader is disabled
        // after 0.5 s so that fade can finish first. fading suppresses reticle animation until
        // then.
        if(alpha > 0.95f)     // If we have faded out of the screen
        {
            // Fade into the screen - Restore color back
            StartCoroutine(FadeTo(0.0f, 0.4f));
            yield return new WaitForSeconds(0.5f);
            fader.SetActive(false);
            fading = false;
        }
    }

    void ResetScene()
    {
        if (currentScene != null)
        {
            currentScene.UpdateDelegates();
            currentScene.OnReset();
        }
        // This line runs even when currentScene is null, so it would throw.
        currentScene.OnChange();
    }

	public void ShowParkOptions()
	{
		menuScreen.Hide();
		// Cardboard mode skips the touch options menu and goes straight to the navigation sphere.
		if(!(CameraOperator.GetCurrentControls() is ControlsCardboard))
		{
			parkOptionsScreen.Show();
		}
		else{
            SwitchScene(navigationSphere);
		}
	}

    // Used to hide elements off scene
    public void HideResets()
    {
        foreach (GameObject obj in resetObjects) obj.SetActive(false);
    }

    // Used to show the elements off scene
    public void ShowResets()
    {
        foreach (GameObject obj in resetObjects) obj.SetActive(true);
    }

    private void SwitchControls(Controls newControls)
    {
        CameraOperator.SwitchControls(newControls);

        // Adjust by lowering the position
        if (newControls is ControlsCardboard)
        {
            box.transform.localPosition = cardboardPosition;
        }
        else
        {
            box.transform.localPosition = normalPosition;
        }

        // OnChange lets the current scene rebuild its delegates for the new control mode.
        if (currentScene != null) currentScene.OnChange();

        // Set the visibility for the new controls
        UpdateUIElements();

		UpdateOrientationLock();
    }

    public void AnimateReticle(float percentage)
    {
        // The reticle is not animated while a fade is running.
        if(!fading)
            CameraOperator.AnimateReticle(percentage);
    }

    public void ToggleSelectableFocus(Selectable selectable, bool animate)
    {
        if(CameraOperator.GetCurrentControls() is ControlsCardboard)
        {
            selectable.ToggleFocus(animate);
        }
    }

    private void UpdateUIElements()
    {
        // Special case of main menu
        if(currentScene is GameModeMenu)
        {
            buttonCardboard.SetActive(false);
            buttonFinger.SetActive(false);
            buttonGyro.SetActive(false);
            buttonMenu.SetActive(false);
            buttonHome.SetActive(false);
            return;
        }

        // Hide the menu button if explore is turned off
        if(displayMenuScreen)
        {
            buttonMenu.SetActive(true);
        }
        else
        {
            buttonMenu.SetActive(false);
        }
        buttonHome.SetActive(true);

        // Set up buttons within a scene
        buttonGyro.SetActive(true);
        buttonCardboard.SetActive(true);
        buttonFinger.SetActive(true);

		// The button for the active mode is hidden. In Cardboard, the gyro button is hidden too,
		// so only touch is offered as a way out.
		if(CameraOperator.GetCurrentControls() is ControlsCardboard)
		{
			buttonCardboard.SetActive(false);
			buttonGyro.SetActive(false);
		}
		else if(CameraOperator.GetCurrentControls() is ControlsNormal)
		{
			buttonFinger.SetActive(false);
		}
		else if (CameraOperator.GetCurrentControls() is ControlsGyro)
		{
			buttonGyro.SetActive(false);
		}
    }

    // Lock the orientation in Cardboard mode, and in gyro mode while inside a scene
    private void UpdateOrientationLock()
    {
        if (CameraOperator.GetCurrentControls() is ControlsCardboard)
        {
            OrientationManager.OrientationLock(true);
        }
        else if (CameraOperator.GetCurrentControls() is ControlsGyro && currentScene is GameModeSphere)
        {
            OrientationManager.OrientationLock(true);
        }
        else
        {
            OrientationManager.OrientationLock(false);
        }
    }
}
