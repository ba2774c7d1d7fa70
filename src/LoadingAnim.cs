using UnityEngine;

public class LoadingAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 eulerAngles=transform.localEulerAngles;
		eulerAngles.z+=Time.smoothDeltaTime*400;
		transform.localEulerAngles=eulerAngles;
	}
}
