using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Keeps actions in beats, numbered from the beat that runs on the next Update; each Update runs
/// one beat and hands each action to the listeners of its channel as "Event" + its name less
/// "Action".
/// </summary>
[System.Serializable]
public class ActionManager : MonoBehaviour
{
	private Dictionary<string, List<object>>		_listeners	= new Dictionary<string, List<object>>();
	private Dictionary<string, ActionProcessor>		_processors	= new Dictionary<string, ActionProcessor>();
	private Dictionary<int, Beat>					_beats		= new Dictionary<int, Beat>();
	private int										_current;
	private int										_processing;
	
	public virtual void Listen(string channel, object listener)
	{
		if(!_listeners.ContainsKey(channel)) _listeners[channel] = new List<object>();
		_listeners[channel].Add(listener);
	}
	
	public virtual void StopListen(string channel, object listener)
	{
		if(_listeners.ContainsKey(channel)) _listeners[channel].Remove(listener);
	}
	
	public virtual void RegisterProcessor(string typeName, ActionProcessor p)
	{
		_processors[typeName] = p;
	}
	
	// While a beat runs it is still position 0 (CURRENT): what is queued there runs in the same Update.
	public virtual Beat GetBeat(int position)
	{
		return BeatAt(_current + position);
	}
	
	protected virtual Beat BeatAt(int n)
	{
		if(!_beats.ContainsKey(n)) _beats[n] = new Beat();
		return _beats[n];
	}
	
	public virtual void Queue(GameAction action, int position)
	{
		int index = GetBeat(position).Add(action);
		string typeName = action.GetType().Name;
		
		if(_processors.ContainsKey(typeName))
		{
			_processing = _current + position;
			_processors[typeName].processAction(index, position);
		}
	}
	
	// Works on the beat of the action last handed to a processor. The hole left keeps the other
	// indexes valid.
	public virtual void PushActionToNextBeat(int index)
	{
		Beat beat = BeatAt(_processing);
		BeatAt(_processing + 1).Add(beat.actions[index]);
		beat.actions[index] = null;
	}
	
	public virtual void Update()
	{
		Beat beat = GetBeat(0);
		
		for(int i = 0; i < beat.actions.Count; i++)
		{
			// Taken out before it runs, so an action whose handler throws is not run again.
			GameAction action = beat.actions[i];
			beat.actions[i] = null;
			
			if(action == null) continue;
			
			if(action.delay > 0)
			{
				action.delay--;
				BeatAt(_current + 1).Add(action);
			}
			else Run(action);
		}
		
		_beats.Remove(_current++);
	}
	
	protected virtual void Run(GameAction action)
	{
		print("beat " + _current + ": " + action.GetType().Name);
		
		if(!_listeners.ContainsKey(action.channel)) return;
		
		string name = "Event" + action.GetType().Name.Substring("Action".Length);
		
		foreach(object listener in _listeners[action.channel].ToArray())
		{
			MethodInfo handler = listener.GetType().GetMethod(name);
			
			if(handler == null) continue;
			
			IEnumerator routine = handler.Invoke(listener, BindingFlags.DoNotWrapExceptions, null, new object[] { action }, null) as IEnumerator;
			
			if(routine != null) ((MonoBehaviour)listener).StartCoroutine(routine);
		}
	}
}
