/*
 * On the first launch, initializes the game data, counts each login, then starts loading
 * "RandomMap".
 */
using UnityEngine;

public class LoadingGameScence : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(DataManager.IsFirstLaunch)
		{
			DataManager.GetInstance().InitData();
			// Clearing the flag keeps InitData from running again on later loads.
			DataManager.IsFirstLaunch = false;
		}
		DataManager.LoginTimes++;
	}
	
	void Start () {
		Application.LoadLevelAsync("RandomMap");	
	}
}
