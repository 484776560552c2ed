/*
 * A board position whose type marks it as a normal hex or a hole.
 */
using System;
using UnityEngine;

public enum CellType { NORMAL, HOLE }

[Serializable]
public class Cell : HexPosition
{
	public CellType type;
}
