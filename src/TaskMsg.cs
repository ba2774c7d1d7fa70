using UnityEngine;

public class TaskMsg : MonoBehaviour {

    public TaskMsgBase currentTask;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
