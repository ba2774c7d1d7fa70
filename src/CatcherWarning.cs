/*
 * Pulses the _TintColor alpha of this object while SystemControl's CatcherLeft object is active,
 * and keeps it at 0 otherwise. Steps 0 to 2 fade in with rising speed, wait, then fade out with
 * falling speed, and the cycle repeats.
 */
using UnityEngine;

public class CatcherWarning : MonoBehaviour {
	int step;
	float currentAlpha;
	float time;
	float speed = 1f;
	float speeda = 0.1f;

	// Use this for initialization
	void Start () {
		this.SetGameObjectAlpha(base.gameObject, 0);
		currentAlpha = 0;
	}

	// Update is called once per frame
	void Update () {
		if (!SystemControl.Instance.CatcherLeft.activeSelf) {
			this.SetGameObjectAlpha(base.gameObject, 0);
			return;
		}
		switch (step) {
		case 0:
			// Speed grows by 0.1 every frame, so each frame of the fade-in is faster than the
			// last.
			currentAlpha += Time.smoothDeltaTime*speed;
			if (currentAlpha > 1f) {
				currentAlpha = 1f;
				step = 1;
			}
			speed += speeda;
			break;
		case 1:
			time -= Time.smoothDeltaTime;
			if (time < 0) {
				step = 2;
			}
			break;
		case 2:
			currentAlpha -= Time.smoothDeltaTime*speed;
			if (currentAlpha <= 0.01f) {
				currentAlpha = 0;
				step = 0;
				speed = 1;
			}
			// Speed falls by 0.12 per frame but never below 1, and the fade restarts at speed 1
			// once alpha nears 0.
			speed -= speeda*1.2f;
			if (speed < 1) speed = 1;
			break;
		}
		SetGameObjectAlpha(base.gameObject, currentAlpha);
	}

	void SetGameObjectAlpha(GameObject go, float alphaValue) {
		Color col = go.renderer.material.GetColor("_TintColor");
		// The material is written only when the alpha has changed.
		if (col.a != alphaValue) {
			col.a = alphaValue;
			go.renderer.material.SetColor("_TintColor", col);
		}

	}
}
