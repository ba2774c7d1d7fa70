/*
 * Every five seconds, shows one randomly chosen tip and hides all the others.
 */
using UnityEngine;

public class TipManager : MonoBehaviour {

	public GameObject[] Tips;
	private float CurrentTime;
	private float TimeInterval = 5;
	// Use this for initialization
	void Start () {
		CurrentTime = TimeInterval;
		ResetTip();
	}
	
	// Update is called once per frame
	void Update () {
		// The countdown uses smoothed frame time.
		CurrentTime-=Time.smoothDeltaTime;
		if(CurrentTime<0)
		{
			ResetTip();
			CurrentTime = TimeInterval;
		}
	}
	
	void ResetTip()
	{
		for(int i=0;i<Tips.Length;i++)
		{
			Tips[i].SetActive(false);
		}
		
		// The int Range excludes the maximum, so the index stays within the array. The same tip
		// can be picked twice in a row, and an empty Tips array throws here.
		int index = Random.Range(0,Tips.Length);
		Tips[index].SetActive(true);
	}
}
