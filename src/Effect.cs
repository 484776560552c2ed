/*
 * Base class for board effects, holding the Board on the same object, the action manager and the
 * scores, and tracking cascade and trick-shot flags across a group of gems. Subclasses call
 * TestGemSpecialProperties per gem, then ScoreSpecialProperties once to queue the callouts and
 * clear the flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent( typeof(Board) )]
public class Effect : MonoBehaviour
{
	public GemType			type;
	public Board			board;
	public ActionManager	Actions;
	public float			shakeAmount;
	public int				cleared;
	
	private bool _cascade	= false;
	private bool _trickShot	= false;
	protected Scores _scores;
	
	public virtual void Awake()
	{
		board = GetComponent( typeof(Board) ) as Board;
		Actions = Managers.Actions;
	}
	
	public virtual void Start()
	{
		// Fetched here rather than in Awake, so _scores is null until Start has run.
		_scores = Game.instance.gameObject.GetComponent( typeof(Scores) ) as Scores;
	}
	
	public virtual void DoAction( SeedGroup seedGroup )
	{
		
	}
	
	public virtual Hex[] GetArea( SeedGroup seedGroup )
	{
		// By default the area is just the hexes under the seeds.
		return board.GetHexes(seedGroup.seeds);
	}
	
	protected virtual void TestGemSpecialProperties( Gem gem )
	{
		if ( gem.isBonus ) new ActionPlayCallout( new BonusCallout(), 1 ).Queue();
		
		Cell cell = board.GetCell(gem.hex);
		if ( cell != null && cell.type == CellType.HOLE ) 
		{
			_scores.AddScore( "LuckyCatch", gem, 1 );
			new ActionPlayCallout( new PlayCallout( BoardAction.LUCKY_CATCH ), 1 ).Queue();
		}
		if ( gem.isTrickShot ) _trickShot = true;
		if ( gem.isCascaded ) _cascade = true;
	}
	
	protected virtual void ScoreSpecialProperties()
	{
		if ( _cascade )
		{
			_cascade = false;
			new ActionPlayCallout( new CascadeCallout(1), 1 ).Queue();
			board.state.cascadeCount++;
		}
		
		if ( _trickShot )
		{
			_trickShot = false;
			new ActionPlayCallout( new PlayCallout( BoardAction.TRICK_SHOT ), 1 ).Queue();
		}
	}
	
	public virtual void Main()
	{
	}
}
