/*
 * Keeps an aim object tracking the player during play. During the Beginner, Normal, PrepareRun and
 * Waiting states it copies the player's x and z each frame, and it can also copy the player's
 * rotation. With Smooth set, it moves its height toward a target that depends on whether the
 * player is grounded and how far the player's y sits from a fixed baseline. While the player is
 * airborne, a jump effect pushes the object backward by a distance that grows and then shrinks.
 * doCameraAimPostionUpdate sets the JumpEffect flag and forwardDir that Update reads on the next
 * frame. Restart returns the object to the transform captured in Start.
 */
using UnityEngine;

public class AimFollowPlayer : MonoBehaviour {

	public bool PositionFollow;
	public bool RotationFollow;
	public Transform Player;
	public bool Smooth;

	private Vector3 forwardDir;

	private bool JumpEffect;
	private float EffectDis;
	private int JumpEffectDir = 1;

	private Vector3 Position;
	private CharacterMotor pMotor;

	private float PreviousPlayerY;
	private float CameraAimY;
	private float PlayerInitY;
	public Vector3 StartPosition = Vector3.zero;
	public Vector3 StartAngle = Vector3.zero;

	void Start () {
		// Detaching from the parent makes the position written below a world position that no
		// parent movement can shift.
		transform.parent = null;
		pMotor = Player.GetComponent<CharacterMotor>();

		PreviousPlayerY = Player.position.y;
		
		CameraAimY = transform.position.y;
		PlayerInitY = -0.63f;
		CameraAimY = 2.5f;
		JumpEffect = false;
		EffectDis = 0;
		
		// A nonzero StartPosition set in the inspector is kept; only the zero default is replaced
		// with the current transform.
		if (StartPosition == Vector3.zero) {
			StartPosition = transform.position;
			StartAngle = transform.eulerAngles;		
		}
	}

	void Update () {

		// In any other state the object keeps its last position and rotation.
		if(SystemControl.Instance.CurrentState != GameState.Beginner  && 
			SystemControl.Instance.CurrentState != GameState.Normal &&
			SystemControl.Instance.CurrentState != GameState.PrepareRun &&
			SystemControl.Instance.CurrentState != GameState.Waiting)
		{
			return;
		}
		
		if(PositionFollow)
		{
			Position = transform.position;
			Position.x = Player.position.x;
			Position.z = Player.position.z;
			if(JumpEffect)
			{
				Vector3 direction = transform.TransformDirection(Vector3.forward);
				
				// forwardDir is captured at take-off; if the object's forward has changed since
				// then, for example through rotation follow, the back offset restarts from 0.
				if (direction != forwardDir)
				{
					EffectDis = 0;
				}
				
				// At 60 fps each step is about 0.05, so the offset reaches 1.5 after about 30
				// frames, then JumpEffectDir flips and it shrinks. Once it drops below 0 it is
				// clamped at 0 each frame until landing resets JumpEffectDir to 1.
				EffectDis += Time.smoothDeltaTime * 3f * JumpEffectDir;
				if (EffectDis > 1.5f)
				{
					JumpEffectDir = -JumpEffectDir;				
				}
				else if (EffectDis < 0)
				{
					EffectDis = 0;
				}
				
				Position += transform.TransformDirection(Vector3.back) * EffectDis;
			}
			
			transform.position = Position;

		}
		
		if(RotationFollow)
		{
			transform.eulerAngles = Player.eulerAngles;
		}
		
		if (Smooth)
		{
			doCameraAimPostionUpdate();
		}
		else
		{
			
		}

	}
	
	/// <summary>
	/// Snaps y to one of three levels, only while grounded, from the player's height relative to
	/// PlayerInitY (-0.63): below -1.63 gives -2, above 0.37 gives 1.74, otherwise 0.3.
	/// </summary>
	private void doShadowPositionUpdate()
	{
		if (pMotor.grounded)
		{

			float CurrentY = Player.position.y;
			if (CurrentY - PlayerInitY < -1f)
			{
				Position.y = -2f;
				transform.position = Position;
			}
			else if (CurrentY - PlayerInitY > 1f)
			{
				Position.y = 1.74f;
				transform.position = Position;
			}else
			{
				Position.y = 0.3f;
				transform.position = Position;			
			}
		}		
	}

	private void doCameraAimPostionUpdate()
	{
		if (pMotor.grounded)
		{
			forwardDir = Vector3.zero;
			JumpEffect = false;
			EffectDis = 0;
			JumpEffectDir = 1;
			float CurrentY = Player.position.y;
			// Same thresholds as the shadow update. For example, a player at y 0.5 is 1.13 above
			// -0.63, so the aim height becomes 4.64.
			if (CurrentY - PlayerInitY < -1f)
			{
				CameraAimY = 0.885f;
			}
			else if (CurrentY - PlayerInitY > 1f)
			{
				CameraAimY = 4.64f;
			}else
			{
				CameraAimY = 2.5f;
			}
		}else
		{
			JumpEffect = true;
			if (forwardDir == Vector3.zero)
			{
				forwardDir = transform.TransformDirection(Vector3.forward);
			}
			
			// While airborne the target height drifts at 2 units per second with the player's
			// vertical direction. PreviousPlayerY is only refreshed in this branch.
			if (Player.transform.position.y > PreviousPlayerY)
			{
				CameraAimY += 2 * Time.smoothDeltaTime;
			}else
			{
				CameraAimY -= 2 * Time.smoothDeltaTime;
			}
			
			PreviousPlayerY = Player.transform.position.y;
		}
		
		// Moves y toward CameraAimY at 20 units per second and clamps at the target so it never
		// overshoots.
		Vector3 p = transform.position;
		if (p.y != CameraAimY)
		{
			if (p.y > CameraAimY)
			{
				p.y -= Time.smoothDeltaTime * 20f;
				if (p.y <= CameraAimY)
				{
					p.y = CameraAimY;
				}
				transform.position = p;
			}else
			{
				p.y += Time.smoothDeltaTime * 20f;
				if (p.y >= CameraAimY)
				{
					p.y = CameraAimY;
				}
				transform.position = p;	
			}
		}
	}




	/// <summary>
	/// Restores the captured start transform and clears the jump-effect state so the next run
	/// begins grounded at height 2.5.
	/// </summary>
	public void Restart()
	{
		transform.position = StartPosition;
		transform.eulerAngles = StartAngle;

		JumpEffect = false;
		EffectDis = 0;
		JumpEffectDir = 1;
		
		CameraAimY = transform.position.y;
		PlayerInitY = -0.63f;
		CameraAimY = 2.5f;
		JumpEffect = false;
		EffectDis = 0;
	}
}
