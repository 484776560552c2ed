using UnityEngine;

/// <summary>
/// Added to the board by EventStartLevel; lays out the level and removes itself.
/// </summary>
[System.Serializable]
public class GAStartLevel : MonoBehaviour
{
	public virtual void Initialize(ActionStartLevel action)
	{
		Board board = (Board)GetComponent(typeof(Board));
		Hex center = new Hex(0, 0);
		
		// Holes go in first, so AddPlayableHex refuses their hexes.
		foreach(Hex hole in action.holes) board.CreateCell(hole.u, hole.v, CellType.HOLE);
		
		board.bounds.AddPlayableHex(center);
		foreach(Hex hex in board.GetPerimeterHexes(new Hex[] { center }, action.radius)) board.bounds.AddPlayableHex(hex);
		
		for(int i = 0; i < action.gemCount; i++)
		{
			new ActionDropNewGem(Random.Range(0, action.colorCount), GemType.NORMAL, false, false).Queue();
		}
		
		new ActionStartFlash().Queue();
		
		Destroy(this);
	}
}
