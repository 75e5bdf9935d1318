/*
 * A menu game mode that shows its GameObject on enter or reset and hides it after a short pause on
 * exit. UpdateDelegates routes the base class delegates to these handlers and leaves presses,
 * changes and drags doing nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameModeMenu : GameMode
{
	public GameObject buttonGyro;
	public GameObject buttonCardboard;

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public override void OnReset()
	{
		this.gameObject.SetActive(true);
	}

	public override void OnExit()
	{
		Hide();
	}

	public void Hide()
	{
		// Unity cannot start a coroutine on an inactive behaviour, so a menu that is already
		// hidden is left alone.
		if (this.isActiveAndEnabled)
		{
			this.StartCoroutine(PauseAndHide());
		}
	}

	IEnumerator PauseAndHide()
	{
		yield return new WaitForSeconds(0.4f);
		this.gameObject.SetActive(false);
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	public override void OnEnter()
	{
		this.gameObject.SetActive(true);
		// Entering the menu hides both control buttons.
		buttonGyro.SetActive(false);
		buttonCardboard.SetActive(false);
	}

	public override void UpdateDelegates()
	{
		this.resetDelegate = this.OnReset;
		this.enterDelegate = this.OnEnter;
		this.exitDelegate = this.OnExit;
		this.twoPressDelegate = DoNothing;
		this.changeDelegate = DoNothing;

		if (CameraOperator.GetCurrentControls() is ControlsNormal)
		{
			dragDelegate = DoNothing;
		}
		else
		{
			dragDelegate = DoNothing;
		}
	}
}
