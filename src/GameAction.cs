using UnityEngine;

public enum BeatPosition { CURRENT, NEXT, LATER }

[System.Serializable]
public class GameAction
{
	public int			index;
	public string		channel		= "board";
	public int			waitFlags;
	public int			position;
	public float		delay;
	
	public virtual float animTime()
	{
		return 0;
	}
	
	public virtual GameAction Queue()
	{
		return Queue(waitFlags);
	}
	
	public virtual GameAction Queue(int waitFlags)
	{
		this.waitFlags = waitFlags;
		Managers.Actions.Queue(this, position);
		return this;
	}
	
	public virtual GameAction Beat(int position)
	{
		this.position = position;
		return this;
	}
	
	public virtual GameAction Beat(BeatPosition position)
	{
		return Beat((int)position);
	}
	
	// Each beat the action reaches with delay left moves it on one beat and takes one off.
	public virtual void QueueDelay(float beats)
	{
		delay = beats;
	}
}
