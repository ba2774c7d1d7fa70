/*
 * Turns on a particle emitter at start and on each Play call.
 */
using UnityEngine;

public class GoldStarAnim : MonoBehaviour
{
	public ParticleEmitter Emitter;
	// Use this for initialization
	void Start ()
	{
		Emitter.emit = true;
	}
	
	public void Play()
	{
		Emitter.emit = true;
	}
}
