/*
 * Road turn kinds, with None as zero, then TwoDirection, Left and Right.
 */
using UnityEngine;
public enum RoadTurn
{
	None,
	TwoDirection,
	Left,
	Right,

}
