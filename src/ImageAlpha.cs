/*
 * Fades the alpha of this object's _TintColor between 0 and 1 at one unit per second, and only in
 * the QueryGotoStore state. A full fade in and out takes about two seconds.
 */
using UnityEngine;

public class ImageAlpha : MonoBehaviour {
	private float currentAlpha;
	
	int fadeDirection=1;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(SystemControl.Instance.CurrentState == GameState.QueryGotoStore)
		{
			currentAlpha += Time.deltaTime*fadeDirection;
			if(currentAlpha>1.0f)
			{
				currentAlpha = 1.0f;
				fadeDirection = -1;
			}else if(currentAlpha<0.0f)
			{
				currentAlpha = 0.0f;
				fadeDirection=1;
			}
			SetGameObjectAlpha(gameObject, currentAlpha);
		}
	}
	
	void SetGameObjectAlpha(GameObject go, float alphaValue)
	{
		Color c = go.renderer.material.GetColor("_TintColor");
		// Writes to the material only when the alpha actually changed.
		if(c.a != alphaValue)
		{
			c.a = alphaValue;
			go.renderer.material.SetColor("_TintColor", c);
		}
	}
}
