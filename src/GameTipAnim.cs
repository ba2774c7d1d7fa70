/*
 * Hides its own GameObject once the assigned particle system is no longer alive.
 */
using UnityEngine;

public class GameTipAnim : MonoBehaviour
{
    public ParticleSystem PS;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (!PS.IsAlive())
	    {
            gameObject.SetActive(false);
	    }
	}
}
