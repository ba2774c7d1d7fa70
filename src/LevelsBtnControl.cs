/*
 * Each frame, refreshes the stored game level and calls reset while in the Menu state.
 */
using UnityEngine;

public class LevelsBtnControl : MonoBehaviour {
	
	private int level;
	
	
	
	// Use this for initialization
	void Start () {
	}
	
	
	void Update()
	{
		level=DataManager.GetInstance().GetGameLevel();
		// reset has an empty body.
		if(SystemControl.Instance.CurrentState==GameState.Menu)
		{
			reset();
		}
	}
	
	void reset()
	{
	}
}
