/*
 * Pulses and slowly spins a UI marker over the player while Player.CiTieAction is set. The work
 * runs in LateUpdate, so it uses the player position after this frame's Update calls.
 */
using UnityEngine;

public class CiTieAnim : MonoBehaviour
{
	public Camera UI_Camera;
	public Camera MainCamera;
	public GameObject GO_Player;
	
	
	CharacterController playerCC;
	
	float MaxZoom=1.5f;
	float MinZoom=1.0f;
	/// <summary>
	/// Starts below MinZoom, so the first two frames clamp it to 1.0 and flip the direction twice;
	/// InitZoom skips this by starting at 1.0.
	/// </summary>
	float CurrentZoom=0.5f;
	float ZoomDir=1.0f;
	
	void Start()
	{
	}
	
	public void InitZoom()
	{
		CurrentZoom = 1.0f;
		ZoomDir = 1.0f;	
	}
	void Animate()
	{
		if(!Player.CiTieAction)
		{
			return ;
		}
		Relocation();
		// Scale changes by 1.5 per second, so a sweep from 1.0 to 1.5 takes about a third of a
		// second.
		CurrentZoom+=ZoomDir*Time.smoothDeltaTime*1.5f;
		if(CurrentZoom>=MaxZoom)
		{
			CurrentZoom = MaxZoom;
			ZoomDir = -ZoomDir;
		}
		else if(CurrentZoom<=MinZoom)
		{
			CurrentZoom = MinZoom;
			ZoomDir = -ZoomDir;	
		}
		
		this.transform.localScale = new Vector3(CurrentZoom,CurrentZoom,CurrentZoom);
		Vector3 RotateVec = this.transform.localEulerAngles;
		RotateVec.z+=Time.smoothDeltaTime*5.0f;
		this.transform.localEulerAngles = RotateVec;
	}
	
	void LateUpdate()
	{
		Animate();
	}
	
	void Relocation()
	{
		if(GO_Player == null)
		{
			return;
		}
		Vector3 TempVec = GO_Player.transform.position;
		TempVec = MainCamera.WorldToScreenPoint(TempVec);
		TempVec = UI_Camera.ScreenToWorldPoint(TempVec);
		// Projects the player through the main camera to screen space, then into UI-camera space,
		// and lifts the result 0.2 units.
		TempVec.y+=0.2f;
		this.transform.position = TempVec;
	}
}
