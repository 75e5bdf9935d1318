using UnityEngine;

/// <summary>
/// Default mode: every delegate does nothing. The wait-time setter and IsNewContent do nothing too,
/// and the counter reports 5 / 5.
/// </summary>
public class GameMode : AbstractGameMode {


	// A do-nothing function. Used for default delegates.
	protected void DoNothing()
	{
	}
	
	
	// A do-nothing function. Used for default delegates.
	protected void DoNothing(Press Press)
	{
	}

	// A do-nothing function. Used for default delegates.
	protected void DoNothing(Press press1, Press press2)
	{
	}
	
	/* Updates the delegate methods for this object when touch is allowed */
	public override void UpdateDelegates()
	{	
        resetDelegate = DoNothing;
		enterDelegate = DoNothing;
		exitDelegate = DoNothing;
		dragDelegate = DoNothing;
		twoPressDelegate = DoNothing;
        changeDelegate = DoNothing;
	}

    public virtual void SetWaitTime(float time)
    {
    }

    public override int GetCounterValue()
    {
        return 5;
    }

    public override int GetTotalContentNum()
    {
        return 5;
    }

    public override bool IsNewContent(Selectable selectable)
    {
        return false;
    }

    /* Called when the child class is requested to reset. */
    public override void OnReset()
	{
		resetDelegate();
	}
	
	/* Called when switching to this gameMode */
	public override void OnEnter()
	{	
		enterDelegate();
	}
	
	/* Called when moving away from this gameMode */
	public override void OnExit()
	{
		exitDelegate();
	}

	/* Called when touch follows drag motion */
	public override void OnDrag(Press press)
	{
		dragDelegate(press);
	}

	public override void OnTwoPress(Press press1, Press press2)
	{
		twoPressDelegate(press1, press2);
	}

    /* Called when changing control */
    public override void OnChange()
    {
        UpdateDelegates();
        changeDelegate();
    }

}
