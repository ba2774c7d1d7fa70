/*
 * On every disable, rewinds each UITweener found on this object at the last enable and re-enables
 * it, so it plays again from the start.
 */
using UnityEngine;

public class ResetTweenOnDisable : MonoBehaviour {
    private UITweener[] Tweens;

    void OnEnable()
    {
        Tweens = this.gameObject.GetComponents<UITweener>();
    }

	void OnDisable () {
        if (Tweens.Length > 0)
        {
            for (int i = 0; i < Tweens.Length; i++)
            {
                Tweens[i].ResetToBeginning();
                Tweens[i].enabled = true;
            }
        }
	}
}
