/*
 * Moves the camera by game state and by its own CameraState. In the menu it tilts within a clamped
 * range from keyboard axes on desktop or from the accelerometer on devices. When the run is being
 * prepared it flies at constant velocity to a fixed aim point over about a second while turning
 * toward Target, then keeps looking at Target. After ChangeState(Follow) it trails Target, easing
 * its distance down to Aim_Distance and its height toward Aim_FollowHeight. During Normal play,
 * Shake adds random jitter. event_MoveToStartAim fires once the fly-in arrives.
 */
using UnityEngine;

public class SmartCamera :  MonoBehaviour {

	public Transform Target;
	public Transform Player;
	public float Damping_LookAt = 6f;
	public CameraState CurrentState;
	public float CurrentGroundHeight;
	public float Damping_FollowRotation = 3f;
		
	// Height damping
	public float Damping_FollowHeight = 2f;
	
	// Default height
	public float Follow_Height = 5f;

	public float Aim_FollowHeight = 2.0f;

	public float Aim_Distance = 5f;
	
	public SystemControl SystemControlIns;

	public MusicManager MusicManagerIns;

	private Vector3 followPosition = Vector3.zero;

	private Vector3 CurrentTargetLocation;

	private Quaternion CurrentRotation;

	private float distance = 10;
	// Rotation angle
	private float wantedRotationAngle;
	private float currentRotationAngle;
	
	// Height
	private float wantedHeight;
	private float currentHeight;
	
	private float distancedx = 0;
	private float targetinitY = 0;
	private float changedx = 0;

	private float ShakeTime = 0;

	public delegate void MoveToStartAim();
    public event MoveToStartAim event_MoveToStartAim;

	private Vector3 StartPosition = Vector3.zero;
	private Vector3 StartAngle = Vector3.zero;


	private Vector3 StartAimPos;
	void Start()
	{
		// Freezing rotation keeps physics from turning the camera, since rotation is set here each
		// frame.
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}

		// The fly-in target used by CalculateParameter and MoveToAim.
		StartAimPos = new Vector3(6.0f, 7.0f, 24.0f);

		if (StartPosition == Vector3.zero) {
			StartPosition = transform.position;
			StartAngle = transform.eulerAngles;		
		}
	}

	public void Restart()
	{
		transform.position = StartPosition;
		transform.eulerAngles = StartAngle;
		CurrentState = CameraState.Normal;
		changedx = 0;
	}


	void LateUpdate () {

		// In GameFail the camera stops entirely, shake included.
		if(SystemControlIns.CurrentState == GameState.GameFail){
			return;
		}
		targetinitY = Target.position.y;

		if(SystemControlIns.CurrentState == GameState.Menu)
		{
			float Horizontal = 0;
			float Vertitical = 0;
			
			if (Application.platform == RuntimePlatform.WindowsEditor ||
		      	Application.platform == RuntimePlatform.WindowsPlayer ||
		      	Application.platform == RuntimePlatform.OSXEditor ||
		      	Application.platform == RuntimePlatform.OSXPlayer)
			{
				Horizontal = Input.GetAxis("Horizontal");
				Vertitical = -Input.GetAxis("Vertical");
			}else
			{
				
				Horizontal = -Input.acceleration.y;
				Vertitical = Input.acceleration.x;
			
			}
			
			Vector3 CameraRot = gameObject.transform.localEulerAngles;
			
			// Half the axis value is added each frame, and the result is then clamped to yaw
			// 170–190 and pitch 0–28 degrees.
			CameraRot.y += Horizontal/2.0f;
			CameraRot.x += Vertitical/2.0f;

			if (CameraRot.y < 170)
			{
				CameraRot.y = 170;
			}else if ( CameraRot.y >190 )
			{
				CameraRot.y = 190;
			}
			if (CameraRot.x < 0)
			{
				CameraRot.x = 0;
			} else if(CameraRot.x > 28)
			{
				CameraRot.x = 28;
			}
			
			gameObject.transform.localEulerAngles = CameraRot;
		}
		else if (SystemControlIns.CurrentState == GameState.PrepareRun && CurrentState == CameraState.Normal)
		{
			CurrentState = CameraState.MoveToAim;
			// Velocities are set once here for a one-second trip. For example, from (0,3,10) to
			// (6,7,24) the speeds are 6, 4 and 14 units per second.
			CalculateParameter(1.0f,gameObject,StartAimPos);
		}else if (CurrentState == CameraState.MoveToAim)
		{
			// The look rotation is slerped in this same frame, so the camera turns toward Target
			// while it travels.
			if(MoveToAim(gameObject,StartAimPos))
			{
				CurrentState = CameraState.LookAt;
			}
			CurrentRotation = Quaternion.LookRotation(Target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, CurrentRotation, Time.smoothDeltaTime * Damping_LookAt);
		}else if (CurrentState == CameraState.LookAt)
		{
			CurrentRotation = Quaternion.LookRotation(Target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, CurrentRotation, Time.smoothDeltaTime * Damping_LookAt);
		}else if (CurrentState == CameraState.Follow)
		{
			// distancedx is the distance still to be removed, taken off at 1 unit per second. For
			// example, starting 8 units away with Aim_Distance 5 takes 3 s; a negative value
			// leaves the distance unchanged.
			if (distancedx > 0)
			{
				float _change =  Time.smoothDeltaTime * 1;
				if (distancedx <= _change)
				{
					distance = distance - distancedx;
					distancedx = 0;
				}else
				{
					distance = distance - _change;
					distancedx = distancedx - _change;	
				}
			}

			// Follow_Height moves toward Aim_FollowHeight at 3 units per second without
			// overshooting.
			if (Follow_Height != Aim_FollowHeight)
			{
				if (Follow_Height > Aim_FollowHeight)
				{
						Follow_Height -= Time.smoothDeltaTime * 3;
					
					if (Follow_Height < Aim_FollowHeight)
					{
						Follow_Height = Aim_FollowHeight;
					}
				}else
				{
						Follow_Height += Time.smoothDeltaTime *3 ;
					
					if (Follow_Height > Aim_FollowHeight)
					{
						Follow_Height = Aim_FollowHeight;
					}

				}
			}
			
			wantedRotationAngle = Target.eulerAngles.y;
			wantedHeight = Target.position.y + Follow_Height;
			
			currentRotationAngle = transform.eulerAngles.y;
			currentHeight = transform.position.y;

			// damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, Damping_FollowRotation * Time.smoothDeltaTime);

			// damp the height
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, Damping_FollowHeight * Time.smoothDeltaTime);

			// convert the angle into a rotation, by which we then reposition the camera
			CurrentRotation = Quaternion.Euler(0,currentRotationAngle,0);

			// set the position of the camera on the x-z plane to:
			// distance meters behind the target

			Vector3 pos = Target.position;
			pos -= CurrentRotation * Vector3.forward * distance;


			// changedx ramps from 0 to 1 at 1 per second as the lerp factor between the current
			// and wanted x and z. After about a second the camera sits exactly on the wanted spot.
			if (changedx < 1)
			{
				changedx += Time.smoothDeltaTime *1;
			
				float x = Mathf.Lerp(transform.position.x, pos.x, changedx);
				float z = Mathf.Lerp(transform.position.z, pos.z, changedx);
				followPosition.x = x;
				followPosition.z = z;
			}else
			{
				followPosition.x = pos.x;
				followPosition.z = pos.z;
			}

			followPosition.y = transform.position.y;
			
			// y is set straight to wantedHeight, so height tracks Target at once while x and z are
			// eased.
			transform.position = new Vector3(followPosition.x,wantedHeight,followPosition.z);	
			
			// always look at the target
			transform.LookAt( Target );
		}

		// Shake is applied after positioning, and only in Normal.
		if (SystemControlIns.CurrentState == GameState.Normal)
		{
			doShake();
		}
	}

	private void doShake()
	{
		if (ShakeTime > 0)
		{
			// The same offset, in the range ±0.1, goes on all three axes, and a new one is drawn
			// every frame until ShakeTime runs out.
			float jitter = Random.Range(-0.1f, 0.1f);
			
			Vector3 p = transform.position;
			p.x += jitter;
			p.y+= jitter;
			p.z+= jitter;

			transform.position = p;

			ShakeTime -= Time.smoothDeltaTime;
		}
	}
	
	/// <summary>
	/// Only Follow is acted on; any other state passed in is ignored.
	/// </summary>
	public void ChangeState(CameraState state)
	{
		if (state == CameraState.Follow)
		{
			CurrentState = state;
			
			distancedx = 3;
			distance = Vector3.Distance(transform.position, Target.transform.position);
			// The follow height starts from the camera's current height above the Target y
			// recorded at the last LateUpdate, so there is no jump when switching.
			Follow_Height = transform.position.y - targetinitY;
			distancedx = distance - Aim_Distance;
		}
	}

	/// <summary>
	/// Runs a full LateUpdate pass on demand, advancing any active motion or shake by one more
	/// step.
	/// </summary>
	public void DoLookAt()
	{
		LateUpdate();
	}

	private void CalculateParameter(float timeSpan, GameObject go,Vector3 aimPos)
	{
		
		MoveXSpeed = (aimPos.x - go.transform.position.x)/ timeSpan;
		MoveYSpeed = (aimPos.y - go.transform.position.y)/ timeSpan;
		MoveZSpeed = (aimPos.z - go.transform.position.z)/ timeSpan;
	}
	
	public void Shake(float time)
	{
		ShakeTime = time;
	}

	private float MoveXSpeed = 0;
	private float MoveYSpeed = 0;
	private float MoveZSpeed = 0;
	/// <summary>
	/// Each axis advances only while it is below the aim, so an axis already at or above the aim
	/// counts as done and is left where it is. Returns true once all three axes have arrived.
	/// </summary>
	private bool MoveToAim(GameObject go, Vector3 aimPos)
	{
		Vector3 pos = go.transform.position;

		if (pos.x < aimPos.x)
		{
			pos.x += Time.smoothDeltaTime * MoveXSpeed;

			if (pos.x >= aimPos.x)
			{
				pos.x = aimPos.x;
			}
			go.transform.position = pos;
		}
		if (pos.y < aimPos.y)
		{
			pos.y += Time.smoothDeltaTime * MoveYSpeed;
			if (pos.y >= aimPos.y)
			{
				pos.y = aimPos.y;
			}
			go.transform.position = pos;
		}
		
		if (pos.z < aimPos.z)
		{
			pos.z += Time.smoothDeltaTime * MoveZSpeed;
			if (pos.z >= aimPos.z)
			{
				pos.z = aimPos.z;
			}
			go.transform.position = pos;
		}


		if (pos.x >= aimPos.x && pos.y >= aimPos.y && pos.z >= aimPos.z)
		{		
            // The caller switches to LookAt when this returns true, so the event fires once per
            // fly-in.
            if (event_MoveToStartAim !=null)
            {
                event_MoveToStartAim();
            }
			
			return true;
		}else
		{
			return false;
		}
	}

}
