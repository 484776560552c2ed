/*
 * Setting hex moves the object to that hex's point, zeroes its local height and scales it to twice
 * the hex unit length.
 */
using System;
using UnityEngine;

[Serializable]
public class HexPosition : MonoBehaviour
{
	private Hex	_hex;
	
	public virtual Hex hex
	{
		get
		{
			return _hex;
		}
		
		set
		{
			_hex 						= value;
			transform.position 			= HexMap.HexToPoint(_hex);
			Vector3 pos = transform.localPosition;
			pos.y = 0;
			transform.localPosition = pos;
			transform.localScale 		= Vector3.one * 2 * HexMap.UnitLength;
		}
	}
}
