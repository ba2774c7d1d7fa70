/*
 * Shows a looping run on a loading screen while "RandomMap" loads in the background. The player
 * moves forward along z and is sent back to its start position after it passes z 28. Each time
 * that happens, the next camera in Cameras becomes the only active one. Trigger hits play a random
 * animation, and the model returns to "run" once any clip stops.
 */
using UnityEngine;

public class NewLoadingCtrl : MonoBehaviour {

	public Camera[] Cameras;
	public GameObject Go_Player;
	public GameObject Go_PlayerModel;
	private CharacterMotor Motor;
	private Vector3 PlayerStartPosition;
	
	private int CurrentCameraIndex=-1;
	private string CurrentAnimName;
	
	private bool startLoading=false;
	// Use this for initialization
	void Start () {
		PlayerStartPosition = Go_Player.transform.position;
		Motor = Go_Player.GetComponent<CharacterMotor>();
		// Starting at -1 makes the first ResetScence select camera 0.
		CurrentCameraIndex = -1;
		// CurrentAnimName is still null here, so this first reset never sets a jump.
		ResetScence();
		CurrentAnimName = "run";
		
		//设定动画播放
		Go_PlayerModel.animation["run"].speed = 1.2f;
		Go_PlayerModel.animation["fall"].speed = 0.8f;
		Go_PlayerModel.animation["tang"].speed = 0.8f;
		Go_PlayerModel.animation["jump"].speed = 0.8f;
	}
	
	// Update is called once per frame
	void Update () {
		if(!startLoading)
		{
			Application.LoadLevelAsync("RandomMap");	
			// The flag keeps the load from being requested more than once.
			startLoading=true;
		}
		
		if(!Go_PlayerModel.animation.isPlaying)
		{
			CurrentAnimName = "run";
			Go_PlayerModel.animation.Play("run");
		}
		
		Vector3 pos=Go_Player.transform.position;
		// The player advances 10 units per second.
		pos.z+=Time.smoothDeltaTime*10;
		Go_Player.transform.position = pos;
		
		//我们认为到了Z=28的时候，已经出屏幕了
		if(pos.z>28)
		{
			ResetScence();
		}
	}
	
	
	void ResetScence()
	{
		CurrentCameraIndex++;
		
		// Wraps the index around, for example from index 3 back to 0 when there are four cameras.
		if(CurrentCameraIndex>Cameras.Length-1)
		{
			CurrentCameraIndex=0;
		}
		
		for(int i=0;i<Cameras.Length;i++)
		{
			Cameras[i].gameObject.SetActive(false);
		}

		Cameras[CurrentCameraIndex].gameObject.SetActive(true);
		Go_Player.transform.position=PlayerStartPosition;
		
		if(CurrentAnimName=="jump")
		{
			// A jump that was still the current animation at the reset is passed to the motor's
			// jump input.
			Motor.inputJump = true;
		}
	}   
	
	void OnTriggerEnter(Collider other)
	{
		// An int Range excludes the maximum, so the result is 0, 1 or 2.
		int rd = Random.Range(0,3);
		switch(rd)
		{
		case 0:
			CurrentAnimName = "tang";
			PlayerAnim(CurrentAnimName);
			break;
		case 1:
			CurrentAnimName = "fall";
			PlayerAnim(CurrentAnimName);
			break;
		case 2:
			CurrentAnimName = "jump";
			PlayerAnim(CurrentAnimName);
			break;
		}
	}
	
	void PlayerAnim(string name)
	{
		Go_PlayerModel.animation.Play(name);
	}
}
