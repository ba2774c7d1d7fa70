/*
 * Camera modes; Normal is zero and so the default value of this enum.
 */
using UnityEngine;
public enum CameraState
{
	Normal,
	MoveToAim,
	LookAt,
	Follow,
}
