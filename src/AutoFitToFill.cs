/*
 * Sets the object's x scale to the world-space span of the screen at the object's own depth. The
 * span is the height in BasedHeight mode and the width in BasedWidth mode. y and z are forced to
 * 1, and any other mode only logs a message.
 */
using UnityEngine;

/// <summary>
/// 套满全屏脚本
/// </summary>
public class AutoFitToFill : MonoBehaviour {
	private Vector3 ScreenLeft;
	private Vector3 ScreenRight;
	public Camera TargetCamera;
	public ScaleType Stype;

	void Start() {
		if (Stype == ScaleType.BasedHeight) {
			// Integer division, so an odd width of 321 gives column 160.
			ScreenLeft.x = Screen.width / 2;
			ScreenRight.x = Screen.width / 2;
			ScreenLeft.y = 0;
			ScreenRight.y = Screen.height;
			// The z of this screen point is the object's distance from the camera, and copying it
			// into both points makes ScreenToWorldPoint land in the object's plane.
			Vector3 screenPoint = TargetCamera.WorldToScreenPoint(transform.position);
			ScreenLeft.z = screenPoint.z;
			ScreenRight.z = screenPoint.z;
			ScreenLeft = TargetCamera.ScreenToWorldPoint(ScreenLeft);
			ScreenRight = TargetCamera.ScreenToWorldPoint(ScreenRight);
			Vector3 scale;
			// Height mode puts the world height between the bottom and top screen centres into the
			// x scale.
			scale.x = ScreenRight.y - ScreenLeft.y;
			scale.y = 1;
			scale.z = 1;

			gameObject.transform.localScale = scale;

		} else if (Stype == ScaleType.BasedWidth) {
			ScreenLeft.x = 0;
			ScreenRight.x = Screen.width;
			ScreenLeft.y = Screen.height / 2;
			ScreenRight.y = Screen.height / 2;
			Vector3 screenPoint = TargetCamera.WorldToScreenPoint(transform.position);
			ScreenLeft.z = screenPoint.z;
			ScreenRight.z = screenPoint.z;
			ScreenLeft = TargetCamera.ScreenToWorldPoint(ScreenLeft);
			ScreenRight = TargetCamera.ScreenToWorldPoint(ScreenRight);
			Vector3 scale;
			scale.x = ScreenRight.x - ScreenLeft.x;
			scale.y = 1;
			scale.z = 1;

			gameObject.transform.localScale = scale;
		} else 
			Debug.Log("It is not supported now!");
	}
}
