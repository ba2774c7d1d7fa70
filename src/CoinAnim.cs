using UnityEngine;

public class CoinAnim : MonoBehaviour 
{
	private Pool PoolIns;
	// Use this for initialization
	void Start ()
	{
		PoolIns = Pool.GetInstance();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!animation.isPlaying)
		{
			gameObject.SetActive(false);
			PoolIns.FreeGameObject(gameObject);
		}
	}
}
