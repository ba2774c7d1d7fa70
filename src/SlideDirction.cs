/*
 * Slide directions, with None as zero meaning no movement.
 */
using UnityEngine;
public enum SlideDirction
{
	//无移动
	None,
	Left,
	Right,
	Up,
	Down,
}
