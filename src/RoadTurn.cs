using UnityEngine;
using BiaoJi;
public enum RoadTurn
{
	None,
	TwoDirection,
	Left,
	Right,

}
