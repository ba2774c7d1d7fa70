using UnityEngine;

public class TaskMsg : MonoBehaviour {

    public TaskMsgBase currentTask;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//领取奖励按钮: 完成且未领取的任务才发奖励
	public void GetReward () {
		if (currentTask.IsFinished && !currentTask.IsGetReward) {
			currentTask.GetRewardFunc ();
		}
	}
}
