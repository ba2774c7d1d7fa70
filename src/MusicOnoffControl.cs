using UnityEngine;

public class MusicOnoffControl : MonoBehaviour {
	
	private const int On = 0;
	private const int Off = 1;
	
	private int currentOnOff;
	
	// Use this for initialization
	void Start () 
	{
		DataManager dataMgr = DataManager.GetInstance();
		currentOnOff = dataMgr.GetMusicOnOff();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
