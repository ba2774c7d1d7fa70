/*
 * Holds a particle reference and a slot, while Reset and the frame hooks do nothing.
 */
using UnityEngine;

public class GameTip : MonoBehaviour
{
    public GameObject Particles;
    private GameObject CurrentParticle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Reset()
    {

    }
}
