/*
 * One beat's list of actions. Add stores each action's list index on it. Entries are nulled rather
 * than removed, so indexes hold and GetTypeActions skips the nulls.
 */
using System.Collections.Generic;

[System.Serializable]
public class Beat
{
	public List<GameAction> actions = new List<GameAction>();
	
	public virtual int Add(GameAction action)
	{
		action.index = actions.Count;
		actions.Add(action);
		return action.index;
	}
	
	public virtual GameAction GetAction(int index)
	{
		return actions[index];
	}
	
	public virtual GameAction[] GetTypeActions(string typeName)
	{
		return actions.FindAll(a => a != null && a.GetType().Name == typeName).ToArray();
	}
}
