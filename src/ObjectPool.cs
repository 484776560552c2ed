/*
 * Gives back a reactivated pooled object whose name matches before it instantiates a prefab of
 * that name. It returns null when neither exists, or, with onlyPooled, when none is pooled.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out instances of its prefabs by prefab name, reusing those given back with PoolObject.
/// </summary>
[System.Serializable]
public class ObjectPool : MonoBehaviour
{
	public static ObjectPool	instance;
	
	public GameObject[]			prefabs;
	
	private List<GameObject>	_pooled		= new List<GameObject>();
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public virtual GameObject GetObjectForType(string type, bool onlyPooled)
	{
		foreach(GameObject go in _pooled)
		{
			if(go.name == type)
			{
				// Returning right after Remove keeps the foreach from going on over the changed
				// list.
				_pooled.Remove(go);
				go.SetActive(true);
				return go;
			}
		}
		
		if(onlyPooled) return null;
		
		foreach(GameObject prefab in prefabs)
		{
			if(prefab.name == type)
			{
				GameObject go = (GameObject)Instantiate(prefab);
				go.name = type;
				return go;
			}
		}
		
		return null;
	}
	
	public virtual void PoolObject(GameObject go)
	{
		go.SetActive(false);
		_pooled.Add(go);
	}
}
