using UnityEngine;

/// <summary>
/// Base for every scene and menu. Input and lifecycle events go through delegates that subclasses
/// reassign in UpdateDelegates.
/// </summary>
public abstract class AbstractGameMode : MonoBehaviour {

	protected ResetDelegate resetDelegate;
	protected ResetDelegate enterDelegate;
	protected ResetDelegate exitDelegate;
	protected DragDelegate dragDelegate;
	protected TwoPressDelegate twoPressDelegate;
    protected ChangeDelegate changeDelegate;
	
	/* Updates the delegate methods for this object when touch is allowed */
	public virtual void UpdateDelegates()
	{
	}
	
	/* Called when the child class is requested to reset. */
	public virtual void OnReset()
	{
	}
	
	/* Called when switching to this gameMode */
	public virtual void OnEnter()
	{
	}
	
	/* Called when moving away from this gameMode */
	public virtual void OnExit()
	{	
	}

	/* Called when touch follows drag motion */
	public virtual void OnDrag(Press press)
	{
	}

	public virtual void OnTwoPress(Press press1, Press press2)
	{
	}

    /* Called when changing control */
    public virtual void OnChange()
    {
    }

    public virtual int GetCounterValue()
    {
        return 0;
    }

    public virtual int GetTotalContentNum()
    {
        return 0;
    }

    public virtual bool IsNewContent(Selectable selectable)
    {
        return false;
    }

    protected delegate void ResetDelegate();
	protected delegate void EnterDelegate();
	protected delegate void ExitDelegate();
	protected delegate void DragDelegate(Press press);
	protected delegate void TwoPressDelegate(Press press1, Press press2);
    protected delegate void ChangeDelegate();

}
