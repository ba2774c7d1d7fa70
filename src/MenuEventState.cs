/*
 * Menu input phases, with None as zero before Down, Move and Up.
 */
using UnityEngine;

public enum MenuEventState
{
	None,
	Down,
	Move,
    Up,
}
