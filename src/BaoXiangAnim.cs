/*
 * Enabling starts the burst and chest sound, then hides the object one second later; Play repeats
 * both effects.
 */
using UnityEngine;

public class BaoXiangAnim : MonoBehaviour
{
	public ParticleEmitter Emitter;

	public BaoXiangAnim()
	{
	}

	private void OnEnable()
	{
		Emitter.emit = true;
		MusicManager.Instance.PlayBaiBaoXiang();
		// Stop is found by name, so renaming it silently stops the object from hiding.
		Invoke("Stop", 1f);
	}

	public void Play()
	{
		Emitter.emit = true;
		MusicManager.Instance.PlayBaiBaoXiang();
	}

	public void Stop()
	{
		this.gameObject.SetActive(false);
	}
}
