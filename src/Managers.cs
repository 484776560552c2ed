using UnityEngine;

/// <summary>
/// On the object that also holds ActionManager, MusicManager and Conductor.
/// </summary>
[System.Serializable]
public class Managers : MonoBehaviour
{
	public static Managers instance;
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public static ActionManager Actions
	{
		get { return (ActionManager)instance.GetComponent(typeof(ActionManager)); }
	}
}
