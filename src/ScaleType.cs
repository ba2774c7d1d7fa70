/*
 * Chooses whether scaling is based on width or on height.
 */
using UnityEngine;
public enum ScaleType
{
	BasedWidth,
	BasedHeight,
}
