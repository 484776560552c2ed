/*
 * Starts a level once the scene is up. Start registers Game on the "game" channel and starts the
 * music. It then queues an ActionStartLevel built from radius, holes, gemCount and colorCount.
 * Callouts queued on that channel come back to EventPlayCallout, which takes a ScoreCallout from
 * the pool, places it at Game's position and sends it the text.
 */
using UnityEngine;

public enum GameMode { CAMPAIGN, PUZZLE, ARCADE_SPEED, ARCADE_AGILITY, ARCADE_CONFIDENCE }

/// <summary>
/// The game's start, and the listener of the "game" channel. The level's values are set in the
/// inspector.
/// </summary>
[System.Serializable]
public class Game : MonoBehaviour
{
	public static Game	instance;
	
	public GameMode		mode;
	public int			currentLevelId;
	
	public int			radius		= 3;
	public Hex[]		holes		= new Hex[0];
	public int			gemCount	= 12;
	public int			colorCount	= 4;
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public virtual void Start()
	{
		Managers.Actions.Listen("game", this);
		
		MusicManager music = (MusicManager)Managers.instance.GetComponent(typeof(MusicManager));
		music.Instantiate();
		music.StartAudio();
		music.NewSong();
		
		ActionStartLevel level = new ActionStartLevel();
		level.radius		= radius;
		level.holes			= holes;
		level.gemCount		= gemCount;
		level.colorCount	= colorCount;
		level.Queue();
	}
	
	public virtual void EventPlayCallout(ActionPlayCallout action)
	{
		// Passing false lets the pool instantiate a fresh callout when none is pooled.
		GameObject go = ObjectPool.instance.GetObjectForType("ScoreCallout", false);
		go.transform.position = transform.position;
		go.SendMessage("Display", action.callout.text);
	}
}
