/*
 * Base for processors that ActionManager.Queue calls; every method here does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ActionProcessor : MonoBehaviour
{
	public virtual void Start()
	{}
	
	public virtual void processAction(int index, int position)
	{}
	
	public virtual void Main()
	{}
}
