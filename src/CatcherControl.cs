/*
 * Drives a chaser that runs behind the player through its own CharacterMotor, pushing forward
 * along its facing each frame and copying the player's jump flag. If it falls more than 6 units
 * behind, it is moved 4 units behind the player and hidden, then after a delay it reappears by
 * growing its model from scale 1 to 1.2. When the player turns, it keeps its heading until it
 * comes within 0.2 of the turn point delivered through Event_ChangeDirection, and only then copies
 * the player's rotation. Otherwise, within 2.5 units, it is held 0.3 units behind the player.
 */
using UnityEngine;

public class CatcherControl : MonoBehaviour {

	private CharacterMotor pMotor;
	private CharacterController pCollierCtrl;
	public PlayerControl PlayerControl;
	private bool bJump;
	public GameObject Model;
	public SystemControl SystemControl;

	private Vector3 PreviousChangeDirPos = Vector3.zero;

	private float initScale = 1f;
	
	private float initTimeRemain = 1f;
	// Use this for initialization
	void Start () {
	
		
		
		pMotor = gameObject.GetComponent<CharacterMotor>();
		
		// Model uses the legacy Animation component, so clips named run, jump and tang must exist
		// on it.
		Model.animation["run"].speed = 2f;
		Model.animation.Play("run");
		
		
		Model.animation["jump"].speed = 1.6f;
		
		Model.animation["tang"].speed = 1f;
		
		// The turn point arrives through this event; PlayerDirectionChange only stores it for
		// Update to compare against.
		PlayerControl.Event_ChangeDirection += new delegate_ChangeDirection( PlayerDirectionChange );
	}
	
	private void PlayerDirectionChange(SlideDirction newDir,Vector3 prePos,bool createTurn)
	{
		PreviousChangeDirPos = prePos;
	}
	
	// Update is called once per frame
	void Update () {
		bJump = PlayerControl.bJump;
		
		float distanceToPlayer = Vector3.Distance(transform.position,PlayerControl.gameObject.transform.position);
		// The distance check comes first, so a recatch overrides and clears any pending turn
		// point.
		if (distanceToPlayer > 6)
		{
			Recatch(0.3f);
		
		}else if(PreviousChangeDirPos != Vector3.zero)
		{
			if (  Vector3.Distance(PreviousChangeDirPos,transform.position)  < 0.2f )
			{
				transform.eulerAngles = PlayerControl.transform.eulerAngles;
				PreviousChangeDirPos = Vector3.zero;
			}
			
		}
		
		else if (Vector3.Distance(transform.position,PlayerControl.transform.position)  < 2.5) 
		{
			
			Vector3 newPos = PlayerControl.gameObject.transform.position;
			
			Vector3 back = PlayerControl.gameObject.transform.TransformDirection(Vector3.back);
			
			
			{
				newPos = newPos + 0.3f* back;
				
				transform.position = newPos;		
				
				transform.eulerAngles = PlayerControl.gameObject.transform.eulerAngles;
			}

		}
		
		Vector3 moveDir = new Vector3(0,0,1);
		
		// Rotating local forward by the transform's rotation gives world forward, so the motor
		// always runs the way the chaser faces.
		pMotor.inputMoveDirection = transform.rotation * moveDir;
		
		pMotor.inputJump = bJump;

		if (bJump)
		{
			if (!Model.animation.IsPlaying("jump"))
			{
				Model.animation.Play("jump");
			}
		}
		// Run is restarted only when no clip is playing and the chaser is grounded, so a jump clip
		// plays to its end first.
		if(!Model.animation.isPlaying && pMotor.grounded)
		{
			Model.animation.Play("run");
		}
		
		// initTimeRemain delays the reappearance. The scale then grows at 3 per second, so going
		// from 1.0 to 1.2 takes about 0.07 s.
		if (initTimeRemain > 0)
		{
			initTimeRemain -= Time.deltaTime;
		}else
		{
			if (initScale < 1.2f)
			{
				Model.SetActive(true);
				
				initScale = initScale + 3f * Time.smoothDeltaTime;
				if (initScale > 1.2f)
				{
					initScale = 1.2f;
				}
				
				Model.transform.localScale = new Vector3(initScale,initScale,initScale);
			}
		}
	}
	
	/// <summary>
	/// time sets how long the model stays hidden before it grows back in.
	/// </summary>
	private void Recatch(float time)
	{
		Vector3 newPos = PlayerControl.gameObject.transform.position;
			
		Vector3 back = PlayerControl.gameObject.transform.TransformDirection(Vector3.back);
		
		
		newPos = newPos + 4f* back;
		
		transform.position = newPos;		
		
		transform.eulerAngles = PlayerControl.gameObject.transform.eulerAngles;
		
		initScale = 1.0f;
		
		initTimeRemain = time;
		
		Model.SetActive(false);
		
		PreviousChangeDirPos = Vector3.zero;
	}
}
