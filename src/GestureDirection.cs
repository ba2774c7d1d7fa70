/*
 * Four gesture directions with implicit values, starting with Left as zero.
 */
using UnityEngine;

public enum GestureDirection
{
	Left,
	Right,
	Top,
	Bottom,
}
