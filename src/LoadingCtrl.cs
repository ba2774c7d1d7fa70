/*
 * Loads the "RandomMap" scene asynchronously and moves a running player model from a start marker
 * to an end marker as the load progresses.
 */
using UnityEngine;
using System.Collections;

public class LoadingCtrl : MonoBehaviour {

	public GameObject GO_StartPos;
	public GameObject GO_EndPos;
	public GameObject GO_PlayerModel;
	AsyncOperation async;
	void Start () 
	{
		// StartCoroutine runs loadScene up to its first yield, so async is set before the first
		// Update.
		StartCoroutine(loadScene());
		GO_PlayerModel.transform.position=GO_StartPos.transform.position;
	}

	IEnumerator loadScene()
	{
		async = Application.LoadLevelAsync("RandomMap");
		yield return async;
	}

	void Update () 
	{
		if (!GO_PlayerModel.animation.isPlaying) {
			GO_PlayerModel.animation.Play ("run");
		}
		float progress=async.progress;
		if(progress<0.1f)
		{
			// The progress floor of 0.1 keeps the model from sitting exactly on the start marker.
			progress=0.1f;
		}
		
		Vector3 pos=GO_PlayerModel.transform.position;
		// With start x 0, end x 10 and progress 0.5, x becomes 5.
		pos.x=(GO_EndPos.transform.position.x-GO_StartPos.transform.position.x)*progress+GO_StartPos.transform.position.x;
		GO_PlayerModel.transform.position=pos;
	}
}
