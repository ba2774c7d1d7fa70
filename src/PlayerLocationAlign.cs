/*
 * Three alignment values: Left is zero, Middle one and Right two.
 */
using UnityEngine;

public enum PlayerLocationAlign
{
	Left,
	Middle,
	Right,
}
