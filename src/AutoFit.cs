/*
 * Multiplies the object's x and y scale by screen width over 320, so 640 pixels doubles them.
 */
using UnityEngine;

/// <summary>
/// 自动适配
/// </summary>
public class AutoFit : MonoBehaviour {
	void Start() {
		float width = Screen.width;
		Vector3 scale = transform.localScale;
		scale.x = width / 320f * scale.x ;
		scale.y = width / 320f * scale.y ;
		transform.localScale = scale;
	}
}
