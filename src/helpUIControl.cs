using UnityEngine;

public class helpUIControl : MonoBehaviour {

	public UILabel gameVersion;
	// Use this for initialization
	void Start () {
		string version = PrineRix.Intance ().GetVersion ();
		gameVersion.text = version;
	}
	
	// Update is called once per frame
	void Update () {
		
	}


}
