/*
 * Tints the TextMesh's material with FontColor once at start.
 */
using UnityEngine;

public class Color_3DText : MonoBehaviour 
{
	public Color FontColor;
	// Use this for initialization
	void Start () 
	{
		TextMesh tm = GetComponent<TextMesh>();
		tm.renderer.material.color = FontColor;
	}
}
