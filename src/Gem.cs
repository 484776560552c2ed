using System;
using UnityEngine;

public enum GemType { NORMAL, BLOOM, EXPLODE }

public enum GemAnimationType { NONE, DROP, SLIDE_IN }

[Serializable]
public class Gem : HexPosition
{
	public int		color_id;
	public GemType	type;
	public bool		isSeed;
	public bool		isBonus;
	public bool		isPushback;
	public bool		isCascaded;
	public bool		isTrickShot;
	public bool		isActivated;
	public int		pushDirectionCount;
	
	public float	moveTime	= 0.25f;
	
	private HexDirection	_pushDirection;
	// One bit per direction pushed from since the last NONE.
	private int				_pushedFrom;
	private Vector3			_from;
	private Vector3			_to;
	private float			_t			= 1;
	
	// Colour -1 matches any colour.
	public virtual bool isPromiscuous { get { return color_id == -1; } }
	
	public virtual HexDirection pushDirection
	{
		get
		{
			return _pushDirection;
		}
		
		set
		{
			_pushDirection = value;
			
			if(value == HexDirection.NONE)
			{
				_pushedFrom			= 0;
				pushDirectionCount	= 0;
			}
			else if((_pushedFrom & (1 << (int)value)) == 0)
			{
				_pushedFrom |= 1 << (int)value;
				pushDirectionCount++;
			}
		}
	}
	
	public override Hex hex
	{
		get
		{
			return base.hex;
		}
		
		set
		{
			// Kept for UpdatePosition, which moves on from where the gem was.
			_from		= transform.position;
			base.hex	= value;
		}
	}
	
	public virtual void Drop(GameAction action)
	{
		MoveFrom(transform.position + Vector3.up * 4 * HexMap.UnitLength);
	}
	
	public virtual void SlideIn(ActionCreateGem action)
	{
		MoveFrom(HexMap.HexToPoint(action.fromHex));
	}
	
	public virtual void UpdatePosition(GameAction action)
	{
		MoveFrom(_from);
	}
	
	public virtual void Remove(GameAction action)
	{
		Destroy(gameObject);
	}
	
	// Moves the transform from a point to where it is now, over moveTime seconds.
	protected virtual void MoveFrom(Vector3 from)
	{
		_to					= transform.position;
		_from				= from;
		_t					= 0;
		transform.position	= from;
	}
	
	public virtual void Update()
	{
		if(_t >= 1) return;
		
		_t += Time.deltaTime / moveTime;
		transform.position = Vector3.Lerp(_from, _to, _t);
	}
}
