/*
 * Drives the runner each frame from the game state, swipe gestures and tilt or arrow-key input.
 * Update checks SystemControl's state and advances the animation state machine (run, jump, jump2,
 * tang, fall). It then feeds a forward move and a jump flag to the CharacterMotor, replays any
 * buffered swipe through doDirAction, and applies sideways steering in doLeftRightMove. A junction
 * turn rotates the transform 90 degrees and moves the motor's velocity onto the new axis. It also
 * sets a lateral aim that UpdateTurnDxDz eases toward over later frames. The name of the
 * CurrentAnim clip is the shared state that decides which actions are allowed.
 */
using UnityEngine;


public class PlayerControl : MonoBehaviour
{
	public AudioSource[] AudioSources;
    public bool AutoMoveLeft;
    public bool AutoMoveRight;
    AnimationState CurrentAnim;
    public PlayerFloorLight Dust;
    public GameObject DustPostion;
    public bool EnableAutoMove = true;
    /// <summary>
    /// Seconds left before a new jump is accepted. Landing sets it to JumpIntervelConst and Update
    /// counts it down by smoothDeltaTime. A jump needs it at or below zero, so at least one frame
    /// passes between landing and the next jump.
    /// </summary>
    private float JumpIntervel = 0.1f;

    private float JumpIntervelConst = 0.001f;
    public float LeftRightMoveLimit = 1.2f;
    /// <summary>
    /// Turn cooldown in seconds. While it is above zero no junction turn is taken, and when Update
    /// counts it to zero EnableAutoMove is set again. Each turn resets it to
    /// LeftRightSlideTimeInterval.
    /// </summary>
    private float LeftRightSlideTime = 0.3f;
    private float LeftRightSlideTimeInterval = 1f;
    public Camera LookAtPlayerCamera;

    public GameObject Model;
    private Vector3 ModelScaleBak;
    private bool MoveToCenter;
    public MusicManager MusicMangerIns;

    public Player Player;
    private float PreviousDirTime;
    private SlideDirction PreviousDir;
    /// <summary>
    /// How long a buffered direction is kept: 0.4 s for left or right given through
    /// BeginnerTureDirect, and 2.5 s for up or down.
    /// </summary>
    private float PreviousDirTimeConstDir = 0.4f;
    private float PreviousDirTimeConstJump = 2.5f;
    public SystemControl SystemControlCmp;
    public Camera TransformCamera;
    /// <summary>
    /// Lateral target coordinates that UpdateTurnDxDz eases toward. float.MinValue means there is
    /// no target on that axis.
    /// </summary>
    public float TurnXAim;
    public float TurnZAim;
    public bool bJump;
    private CharacterController pCollierCtrl;
    private float pCollier_Normal_CenterY;
    private float pCollier_Normal_Height;
    private float pCollier_Normal_Radius;
    private float pCollier_Tang_CenterY;
    private float pCollier_Tang_Height;
    private float pCollier_Tang_Radius;
    private Vector3 pCurrentRotation;
    private Gesture pGesture;
    private CharacterMotor pMotor;
    public float SideSpeed = 15f;
    public GameObject runlight;
    private SmartCamera smartCamera;
    private float TurnMultiple = 10f;
    private float ClearGestureTime = 0.1f;
    public float vSpeed = 1f;
    /// <summary>
    /// Frames left during which the sideways clamp widens to 100 units. It is refilled to 100
    /// whenever the grounded runner is above y 0.85.
    /// </summary>
    private int limitcount;
    private MapUpdate mapIns;

    /// <summary>
    /// Fetches MapUpdate.Instance lazily and keeps it once it is non-null, so later calls skip the
    /// lookup.
    /// </summary>
    MapUpdate GetMapUpdate()
    {
        if (mapIns == null)
            mapIns = MapUpdate.Instance;
        return mapIns;
    }


	public event delegate_ChangeDirection Event_ChangeDirection;

    void Start()
    {
        this.pCollierCtrl = base.GetComponent<CharacterController>();
        this.pCollier_Normal_Height = this.pCollierCtrl.height;
        this.pCollier_Normal_Radius = this.pCollierCtrl.radius;
        this.pCollier_Normal_CenterY = this.pCollierCtrl.center.y;
        // Slide collider shape. It is swapped in when the tang clip starts and replaced by the
        // normal values captured above when the clip ends or a jump interrupts it.
        this.pCollier_Tang_Height = 0.5f;
        this.pCollier_Tang_Radius = 0.5f;
        this.pCollier_Tang_CenterY = 0f;
        this.pMotor = base.GetComponent<CharacterMotor>();
        this.pGesture = Gesture.GetInstance();
        this.pCurrentRotation = base.transform.localEulerAngles;
        // CurrentAnim is set before the first Update, which reads its name on every frame.
        this.CurrentAnim = this.Model.animation["run"];
        this.Model.animation.Play("run");
        this.Model.animation["jump"].speed = 0.86f;
        this.Model.animation["jump2"].speed = 1.1f;
        this.Model.animation["tang"].speed = 0.8f;
        this.Model.animation["fall"].speed = 1.5f;
        this.ModelScaleBak = this.Model.transform.localScale;

        this.Player = base.gameObject.GetComponent<Player>();
        this.Player.Event_FallDown += new delegate_FallDown(this.fallDown);
        
        smartCamera = LookAtPlayerCamera.GetComponent<SmartCamera>();

		TurnXAim = float.MinValue;
		TurnZAim = float.MinValue;

    }

    /// <summary>
    /// CurrentAnim is not changed here, so Update's branches keep following whichever clip was
    /// current before the fall and restart run once no clip is playing.
    /// </summary>
    void fallDown()
    {

        this.Model.animation.Play("fall");
        SystemControlCmp.DoShake(1f);

    }

    string GetRandomJump()
    {
        // The integer Random.Range excludes its upper bound, so roll is 1 to 7: "jump" is picked 1
        // time in 7 and "jump2" 6 times in 7.
        int roll =  Random.Range(1, 8);
        if (roll == 1)
        {
            return "jump";
        }
        else
        {
            return "jump2";
        }
    }

    
	void Update()
    {
        // Outside Normal and PrepareRun the motor ignores input and nothing below runs. The model
        // stops animating, except in Waiting, where the current clip keeps playing.
        if (SystemControlCmp.CurrentState != GameState.Normal && SystemControlCmp.CurrentState != GameState.PrepareRun)
        {
			pMotor.SetControllable(false);
            if (SystemControlCmp.CurrentState != GameState.Waiting)
            {
                this.Model.animation.Stop();
            }
			return;
		}
        else
        {
			pMotor.SetControllable(true);
            if (SystemControlCmp.CurrentState == GameState.GameFail)
            {
                base.gameObject.SetActive(false);
                return;
            }
		}

        // Detaches the runner from any parent each frame, so all the position work below is in
        // world space.
        base.transform.parent = null;
        // Counts the turn cooldown down. When it reaches zero, auto move is allowed again and
        // LateUpdate stops clearing AutoMoveLeft and AutoMoveRight.
        if (this.LeftRightSlideTime > 0f)
        {
            this.LeftRightSlideTime -= Time.deltaTime;
            if (this.LeftRightSlideTime <= 0f)
            {
                this.EnableAutoMove = true;
            }
        }
        // bJump is recomputed every frame. It stays true only while a jump clip is playing or when
        // doDirAction starts a jump, and it reaches the motor below as inputJump.
        this.bJump = false;
        if (SystemControlCmp.CurrentState == GameState.Normal)
        {
            if (this.JumpIntervel > 0f)
            {
                this.JumpIntervel -= Time.smoothDeltaTime;
            }
            // When the slide clip has ended, the runner returns to run and the normal collider
            // height, radius and center captured in Start are restored.
            if (this.CurrentAnim.name == "tang")
            {
                if (!this.Model.animation.isPlaying)
                {
                    this.Model.animation.Play("run");
                    this.CurrentAnim = this.Model.animation["run"];
                    Vector3 center = this.pCollierCtrl.center;
                    center.y = this.pCollier_Normal_CenterY;
                    this.pCollierCtrl.center = center;
                    this.pCollierCtrl.height = this.pCollier_Normal_Height;
                    this.pCollierCtrl.radius = this.pCollier_Normal_Radius;
                }
            }
            else if (this.CurrentAnim.name == "fall")
            {
                if (!this.Model.animation.isPlaying)
                {
                    this.Model.animation.Play("run");
                    this.CurrentAnim = this.Model.animation["run"];
                }
            }
            else if (this.CurrentAnim.name == "jump" || this.CurrentAnim.name == "jump2")
            {
                // A landing counts only when the clip has finished and the motor is grounded. If
                // the clip ends in the air, this branch waits for touchdown with bJump false.
                if (!this.Model.animation.isPlaying)
                {
                    if (this.pMotor.grounded)
                    {
                        this.Dust.gameObject.SetActive(true);
                        this.Dust.Play();
                        this.Model.animation.Play("run");
                        this.CurrentAnim = this.Model.animation["run"];
                        this.Model.transform.localScale = this.ModelScaleBak;
                        // Starts the short cooldown after landing.
                        this.JumpIntervel = this.JumpIntervelConst;
                    }
                }
                else
                {
                    this.bJump = true;
                }
            }
            else if (this.pMotor.grounded)
            {
                if (!this.Model.animation.isPlaying)
                {
                    this.Model.animation.Play("run");
                    this.CurrentAnim = this.Model.animation["run"];
                }
                else if (this.CurrentAnim.name != "run")
                {
                    this.Model.animation.Play("run");
                    this.CurrentAnim = this.Model.animation["run"];
                }
            }

            if (CurrentAnim.name == "run")
            {
                MusicMangerIns.PlayRun();
            }

            if (this.SystemControlCmp.CurrentState == GameState.Normal)
            {
                this.doDirAction();
            }

            UpdateTurnDxDz();
        }
        // Forward input in local space: vSpeed on z, or zero in the paused states.
        Vector3 vector = Vector3.zero;

        if (SystemControlCmp.CurrentState == GameState.Pause
            || SystemControlCmp.CurrentState == GameState.Waiting
            || SystemControlCmp.CurrentState == GameState.QueryRevive)
        {
            vector = Vector3.zero;
        }
        else
        {
            vector = new Vector3(0f, 0f, this.vSpeed);
        }
        
        // Clamps the input length to 1 and squares it, keeping the direction. vSpeed 1 gives
        // (0,0,1), vSpeed 0.5 gives (0,0,0.25) and vSpeed 3 gives (0,0,1).
        if (vector != Vector3.zero)
        {
            float magnitude = vector.magnitude;
            vector /= magnitude;
            magnitude = Mathf.Min(1f, magnitude);
            magnitude *= magnitude;
            vector *= magnitude;
        }
        
        // Rotated by the runner's heading, so after a turn the same local z input points along the
        // new world axis.
        this.pMotor.inputMoveDirection = base.transform.rotation * vector;
        this.pMotor.inputJump = this.bJump;
        
        // While the buffer timer runs, doDirAction is called again, so a jump or slide that could
        // not start yet is retried every frame. On expiry a buffered left or right becomes
        // AutoMoveLeft or AutoMoveRight, and the buffer is emptied before the last call.
        if (this.PreviousDirTime > 0f)
        {
            this.PreviousDirTime -= Time.smoothDeltaTime;
            if (this.PreviousDirTime <= 0f)
            {
                if (this.PreviousDir == SlideDirction.Left)
                {
                    this.AutoMoveLeft = true;
                    this.AutoMoveRight = false;
                }
                else if (this.PreviousDir == SlideDirction.Right)
                {
                    this.AutoMoveLeft = false;
                    this.AutoMoveRight = true;
                }
                this.PreviousDir = SlideDirction.None;
            }
            this.doDirAction();
        }

        // Pending gestures are discarded every 0.1 s, so a swipe that is not used quickly does not
        // fire later. Buffered actions survive through PreviousDir instead.
        ClearGestureTime -= Time.deltaTime;
        if (ClearGestureTime < 0)
        {
            pGesture.Clean();
            ClearGestureTime = 0.1f;
        }

        doLeftRightMove();
    }

    void OnGUI()
    {
        // In test builds this shows the raw steering value that doLeftRightMove reads.
        if (AppConfigs.IsTest)
        {
            float steer = 0f;
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor
              || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                steer = Input.GetAxis("Horizontal");
            }
            else
            {
                steer = Input.acceleration.x;
            }
            GUI.Label(new Rect(0f, 0f, 300f, 300f), steer.ToString());
        }
    }

    public void OnExternalVelocity()
    {
    }

    /// <summary>
    /// Applies analog sideways steering, then keeps the runner inside a band around
    /// Player.TurnPosition across the current heading.
    /// </summary>
    void doLeftRightMove()
    {
        if (SystemControlCmp.CurrentState != GameState.Normal)
        {
            return;
        }

        
        // Desktop editors and players read the Horizontal axis; every other platform reads the
        // accelerometer's x.
        float steer = 0f;
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            steer = Input.GetAxis("Horizontal");
        }
        else
        {
            steer = Input.acceleration.x;
        }

        // Values within ±0.005 are a dead zone. The step is along the runner's local right: steer 0.5,
        // SideSpeed 15 and a 0.02 s frame move the runner 0.15 units.
        if (steer > 0.005f)
        {
            Vector3 direction = base.transform.TransformDirection(Vector3.right) * Time.smoothDeltaTime * steer * SideSpeed;
            base.transform.position += direction;
        }
        else if (steer < -0.005f)
        {
            Vector3 direction = base.transform.TransformDirection(Vector3.right) * Time.smoothDeltaTime * steer * SideSpeed;
            base.transform.position += direction;
        }

        // The clamp is skipped while an auto move is active. limitcount drops by one each frame,
        // and while it is positive the band is 100 units wide.
        if (this.AutoMoveLeft == false && this.AutoMoveRight == false)
        {
            limitcount--;
            float limit = 0f;
            if (pMotor.IsGrounded())
            {
                if (transform.position.y > 0.85f)
                    limitcount = 100;
            }
            if (limitcount > 0)
            {
                limit = 100f;
            }
            else
            {
                limit = LeftRightMoveLimit;
            }

            // Only the side being steered toward is clamped, and only when the heading lies on a
            // world axis; Unity's Vector3 == compares with a small tolerance. Example: heading +z,
            // TurnPosition.x 10 and limit 1.2; steering left at x 8.5 snaps x to 8.8.
            Vector3 playerPos = base.transform.position;
            
            if (steer < 0)
            {
                Vector3 forward = base.transform.TransformDirection(Vector3.forward);
                if (forward == Vector3.forward)
                {
                    if (base.transform.position.x < Player.TurnPosition.x - limit)
                    {
                        playerPos.x = Player.TurnPosition.x - limit;
                        base.transform.position = playerPos;
                    }
                }
                else if (forward == Vector3.back)
                {
                    if (base.transform.position.x > Player.TurnPosition.x + limit)
                    {
                        playerPos.x = Player.TurnPosition.x + limit;
                        base.transform.position = playerPos;
                    }
                }
                else if (forward == Vector3.left)
                {
                    if (base.transform.position.z < Player.TurnPosition.z - limit)
                    {
                        playerPos.z = Player.TurnPosition.z - limit;
                        base.transform.position = playerPos;
                    }
                }
                else if (forward == Vector3.right)
                {
                    if (base.transform.position.z > Player.TurnPosition.z + limit)
                    {
                        playerPos.z = Player.TurnPosition.z + limit;
                        base.transform.position = playerPos;
                    }
                }
            }
            else if (steer > 0)
            {
                Vector3 forward = base.transform.TransformDirection(Vector3.forward);
                if (forward == Vector3.forward)
                {
                    if (base.transform.position.x > Player.TurnPosition.x + limit)
                    {
                        playerPos.x = Player.TurnPosition.x + limit;
                        base.transform.position = playerPos;
                    }
                }
                else if (forward == Vector3.back)
                {
                    if (base.transform.position.x < Player.TurnPosition.x - limit)
                    {
                        playerPos.x = Player.TurnPosition.x - limit;
                        base.transform.position = playerPos;
                    }
                }
                else if (forward == Vector3.left)
                {
                    if (base.transform.position.z > Player.TurnPosition.z + limit)
                    {
                        playerPos.z = Player.TurnPosition.z + limit;
                        base.transform.position = playerPos;
                    }
                }
                else if (forward == Vector3.right)
                {
                    if (base.transform.position.z < Player.TurnPosition.z - limit)
                    {
                        playerPos.z = Player.TurnPosition.z - limit;
                        base.transform.position = playerPos;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns the current or buffered swipe into one action. At a junction (Player.enableDirection)
    /// only left or right swipes are read, and a swipe is dropped when MapUpdate has no next road
    /// that way. Elsewhere any swipe is read, and when there is none the buffered PreviousDir is
    /// replayed.
    /// </summary>
    void doDirAction()
    {
        if (SystemControlCmp.CurrentState != GameState.Normal)
        {
            return;
        }

        bool usePreviousDirtction = false;
        SlideDirction dirtction = SlideDirction.None;

        if (Player.enableDirection == true)
        {
            dirtction = pGesture.GetLeftRightResult();
            if (dirtction == SlideDirction.Left)
            {
                MapUpdate mu = GetMapUpdate();
                if (mu != null && mu.go_NexeLeftRoad == null)
                {
                    dirtction = SlideDirction.None;
                }
            }
            else if (dirtction == SlideDirction.Right)
            {
                MapUpdate mu = GetMapUpdate();
                if (mu != null && mu.go_NextRightRoad == null)
                {
                    dirtction = SlideDirction.None;
                }
            }
        }
        else
        {
            dirtction = pGesture.GetRestult();
            if (this.PreviousDir != SlideDirction.None && dirtction == SlideDirction.None)
            {
                dirtction = this.PreviousDir;
                usePreviousDirtction = true;
            }
        }

		if (dirtction != SlideDirction.None)
		{
			{
				if (dirtction == SlideDirction.Up)
				{
					// A jump needs ground contact, no jump clip already current and a spent
					// landing cooldown. Jumping out of a slide restores the full-size collider
					// first.
					if (this.pMotor.grounded && this.CurrentAnim.name != "jump" && this.CurrentAnim.name != "jump2" && this.JumpIntervel <= 0f)
					{
						if (this.CurrentAnim.name == "tang")
						{
							Vector3 center = this.pCollierCtrl.center;
							center.y = this.pCollier_Normal_CenterY;
							this.pCollierCtrl.center = center;
							this.pCollierCtrl.height = this.pCollier_Normal_Height;
							this.pCollierCtrl.radius = this.pCollier_Normal_Radius;
						}
						bJump = true;
						string jumpClip = GetRandomJump();
						Model.animation.Play(jumpClip);
						CurrentAnim = Model.animation[jumpClip];
						MusicMangerIns.PlayJump();
						// Clearing the buffer and the gesture queue stops the same swipe from
						// firing again on a later frame.
						ClearPreviousCachedDirction();
						
						// Run, saved and achievement jump counters are updated through
						// Player.AddCounts, and the saved ones are copied into DataManager.
						Player.AddCounts(Player.JumpCount, out Player.JumpCount);
						Player.AddCounts(Player.SaveJumpCount, out Player.SaveJumpCount);
						DataManager.SaveJumpCount = Player.SaveJumpCount;
						Player.AddCounts(Player.SaveJumpCount_Ach, out Player.SaveJumpCount_Ach);
						DataManager.SaveJumpCount_Ach = Player.SaveJumpCount_Ach;
					}
					else
					{
						// A jump that cannot start yet is buffered for 2.5 s unless it already
						// came from the buffer, so a replay never extends its own timer.
						if (!usePreviousDirtction)
						{
							this.PreviousDir = SlideDirction.Up;
							this.PreviousDirTime = PreviousDirTimeConstJump;
						}
					}
				}
				else if (dirtction == SlideDirction.Down)
				{
					// A slide needs ground contact and no slide or jump clip current. It shrinks
					// the collider to the tang shape until Update sees the clip end.
					if (this.pMotor.grounded && this.CurrentAnim.name != "tang" && this.CurrentAnim.name != "jump" && this.CurrentAnim.name != "jump2")
					{
						this.Model.animation.Play("tang");
						this.CurrentAnim = this.Model.animation["tang"];
						Vector3 center = this.pCollierCtrl.center;
						center.y = this.pCollier_Tang_CenterY;
						this.pCollierCtrl.center = center;
						this.pCollierCtrl.height = this.pCollier_Tang_Height;
						this.pCollierCtrl.radius = this.pCollier_Tang_Radius;
						MusicMangerIns.PlaySlide();
						ClearPreviousCachedDirction();

						Player.AddCounts(Player.RollCount, out Player.RollCount);
						Player.AddCounts(Player.SaveRollCount, out Player.SaveRollCount);
						DataManager.SaveRollCount = Player.SaveRollCount;
						Player.AddCounts(Player.SaveRollCount_Ach, out Player.SaveRollCount_Ach);
						DataManager.SaveRollCount_Ach = Player.SaveRollCount_Ach;

					}
					else
					{
						if (!usePreviousDirtction)
						{
							this.PreviousDir = SlideDirction.Down;
							this.PreviousDirTime = PreviousDirTimeConstJump;
						}
					}
				}
				else if (dirtction == SlideDirction.Left)
				{

                    // The camera look-at runs on every left or right swipe, even when no turn is
                    // taken.
                    smartCamera.DoLookAt();
                    if (Player.enableDirection == true)
					{
                       

						// The aim is computed before rotating because GetTurnDxDzAim reads the old
						// heading, and ExchangeSpeed runs after because it reads the new one.
						// Clearing enableDirection uses up the junction, so one junction gives one
						// turn.
						if (this.LeftRightSlideTime <= 0f)
						{
							GetTurnDxDzAim(SlideDirction.Left);
							// pCurrentRotation is the cached heading; a left turn subtracts 90
							// degrees about y.
							this.pCurrentRotation.y -= 90f;
							base.transform.localEulerAngles = this.pCurrentRotation;
							if (Event_ChangeDirection != null)
							{
								this.Event_ChangeDirection(SlideDirction.Left, base.transform.position, Player.createTurn);
							}
							this.ExchangeSpeed();
							Player.enableDirection = false;
							this.LeftRightSlideTime = this.LeftRightSlideTimeInterval;
							// With auto move disabled, LateUpdate clears AutoMoveLeft and
							// AutoMoveRight until Update ends the cooldown.
							this.EnableAutoMove = false;
						}
						// The swipe is used up even when the cooldown blocks the turn.
						ClearPreviousCachedDirction();
					}
				}
				else if (dirtction == SlideDirction.Right)
				{
					smartCamera.DoLookAt();
					if (Player.enableDirection == true)
					{


						if (this.LeftRightSlideTime <= 0f)
						{
							GetTurnDxDzAim(SlideDirction.Right);
							// Same sequence as the left turn, rotating by +90 degrees.
							this.pCurrentRotation.y += 90f;
							base.transform.localEulerAngles = this.pCurrentRotation;
							Event_ChangeDirection(SlideDirction.Right, base.transform.position, Player.createTurn);
							ExchangeSpeed();
							Player.enableDirection = false;
							this.LeftRightSlideTime = this.LeftRightSlideTimeInterval;
							this.EnableAutoMove = false;
						}
						ClearPreviousCachedDirction();
					}
				}
			}
		}
    }

    /// <summary>
    /// Picks the coordinate on the new lateral axis that keeps the runner's sideways offset from
    /// Player.TurnPosition through the turn. Both aims are reset first, so only one axis has a
    /// target. Example: heading +z, TurnPosition (10, y, 50), x 10.6, left turn: TurnZAim = 50 +
    /// 10.6 - 10 = 50.6, so the 0.6 offset to the right of the old heading stays to the right of
    /// the new -x heading.
    /// </summary>
    void GetTurnDxDzAim(SlideDirction turndir)
    {
        if (SystemControlCmp.CurrentState == GameState.Pause || SystemControlCmp.CurrentState == GameState.QueryRevive)
        {
            return;
        }
        
        TurnXAim = float.MinValue;
        TurnZAim = float.MinValue;
        
        Vector3 forward = base.transform.TransformDirection(Vector3.forward);
        if (forward == Vector3.forward)
        {
            if (turndir == SlideDirction.Left)
            {
                TurnZAim = Player.TurnPosition.z + base.transform.position.x - Player.TurnPosition.x;

            }
            else if (turndir == SlideDirction.Right)
            {
                TurnZAim = Player.TurnPosition.z - base.transform.position.x + Player.TurnPosition.x;
            }
        }
        else if (forward == Vector3.back)
        {
            if (turndir == SlideDirction.Left)
            {
                TurnZAim = Player.TurnPosition.z + base.transform.position.x - Player.TurnPosition.x;
            }
            else if (turndir == SlideDirction.Right)
            {
                TurnZAim = Player.TurnPosition.z - base.transform.position.x + Player.TurnPosition.x;
            }
        }
        else if (forward == Vector3.left)
        {
            if (turndir == SlideDirction.Left)
            {
                TurnXAim = Player.TurnPosition.x - base.transform.position.z + Player.TurnPosition.z;
            }
            else if (turndir == SlideDirction.Right)
            {
                TurnXAim = Player.TurnPosition.x + base.transform.position.z - Player.TurnPosition.z;
            }
        }
        else if (forward == Vector3.right)
        {
            if (turndir == SlideDirction.Left)
            {
                TurnXAim = Player.TurnPosition.x - base.transform.position.z + Player.TurnPosition.z;
            }
            else if (turndir == SlideDirction.Right)
            {
                TurnXAim = Player.TurnPosition.x + base.transform.position.z - Player.TurnPosition.z;
            }
        }
    }

    /// <summary>
    /// Moves toward each active aim at TurnMultiple units per second. On reaching or passing the
    /// aim it snaps to it, clears that aim and resets TurnMultiple to 10. Example: x 10, aim 10.6,
    /// 0.02 s frames at 10 move 0.2 per frame and reach 10.6 on the third frame.
    /// </summary>
    void UpdateTurnDxDz()
    {
        if (SystemControlCmp.CurrentState == GameState.Pause || SystemControlCmp.CurrentState == GameState.QueryRevive)
        {
            return;
        }

        if (TurnXAim != float.MinValue)
        {
            Vector3 pos = base.transform.position;
            if (pos.x > TurnXAim)
            {
                pos.x -= Time.smoothDeltaTime * TurnMultiple;
                if (pos.x <= TurnXAim)
                {
                    pos.x = TurnXAim;
                    TurnXAim = float.MinValue;
                    TurnMultiple = 10f;
                }
                base.transform.position = pos;
            }
            else if (pos.x < TurnXAim)
            {
                pos.x += Time.smoothDeltaTime * TurnMultiple;
                if (pos.x >= TurnXAim)
                {
                    pos.x = TurnXAim;
                    TurnXAim = float.MinValue;
                    TurnMultiple = 10f;
                }
                base.transform.position = pos;
            }
        }

        if (TurnZAim != float.MinValue)
        {
            Vector3 pos = base.transform.position;
            if (pos.z > TurnZAim)
            {
                pos.z -= Time.smoothDeltaTime * TurnMultiple;
                if (pos.z <= TurnZAim)
                {
                    pos.z = TurnZAim;
                    TurnZAim = float.MinValue;
                    TurnMultiple = 10f;
                }
                base.transform.position = pos;
            }
            else if (pos.z < TurnZAim)
            {
                pos.z += Time.smoothDeltaTime * TurnMultiple;
                if (pos.z >= TurnZAim)
                {
                    pos.z = TurnZAim;
                    TurnZAim = float.MinValue;
                    TurnMultiple = 10f;
                }
                base.transform.position = pos;
            }
        }
    }
    /// <summary>
    /// Runs after every Update, so auto-move flags set during the frame are cleared while auto move
    /// is disabled.
    /// </summary>
    void LateUpdate()
    {
        this.DoAutoMoveLeftRight();
    }

    void DoAutoMoveLeftRight()
    {
        if (!EnableAutoMove)
        {
            this.AutoMoveLeft = false;
            this.AutoMoveRight = false;
        }
    }

    /// <summary>
    /// After a 90 degree turn, moves the motor's horizontal speed from the old axis onto the new
    /// heading. The size is kept, the sign comes from the new heading and y is left alone. Player
    /// is a component on this same object, so it reads the rotation just applied. Example: moving
    /// +z at 8 and turning right to +x gives x 8, z 0.
    /// </summary>
    void ExchangeSpeed()
    {
        if (SystemControlCmp.CurrentState != GameState.Normal && SystemControlCmp.CurrentState != GameState.PrepareRun)
        {
            return;
        }

        Vector3 forward = this.Player.transform.TransformDirection(Vector3.forward);
        Vector3 pMotorMovementVelocity = this.pMotor.movement.velocity;
        Vector3 pMotorMovementVelocityBak = this.pMotor.movement.velocity;
        if (forward == Vector3.forward)
        {
			pMotorMovementVelocity.z = Mathf.Abs(pMotorMovementVelocityBak.x);
            pMotorMovementVelocity.x = 0f;
        }
        else if (forward == Vector3.back)
        {
			pMotorMovementVelocity.z = -Mathf.Abs(pMotorMovementVelocityBak.x);
            pMotorMovementVelocity.x = 0f;
        }
        else if (forward == Vector3.right)
        {
			pMotorMovementVelocity.x = Mathf.Abs(pMotorMovementVelocityBak.z);
            pMotorMovementVelocity.z = 0f;
        }
        else if (forward == Vector3.left)
        {
			pMotorMovementVelocity.x = -Mathf.Abs(pMotorMovementVelocityBak.z);
            pMotorMovementVelocity.z = 0f;
        }
        this.pMotor.movement.velocity = pMotorMovementVelocity;
    }

	/// <summary>
	/// pCurrentRotation is read again from the transform so later turns rotate from the current
	/// heading. Both aims and the swipe buffer are dropped, and normalizedTime 1 places the run
	/// clip at its end.
	/// </summary>
	public void Restart()
	{
        limitcount = 0;
		pCurrentRotation = base.transform.localEulerAngles;
		this.AutoMoveLeft = false;
		this.AutoMoveRight = false;
		this.bJump = false;
		this.Model.animation.Play("run");
		this.CurrentAnim = this.Model.animation["run"];
		this.CurrentAnim.normalizedTime = 1f;
		TurnXAim = float.MinValue;
		TurnZAim = float.MinValue;
		ClearPreviousCachedDirction();
	}

    /// <summary>
    /// Empties the swipe buffer and the gesture queue together, so neither a stale buffered action
    /// nor a stale swipe survives.
    /// </summary>
    void ClearPreviousCachedDirction()
    {
        PreviousDir = SlideDirction.None;
        PreviousDirTime = 0;
        pGesture.Clean();
    }

    /// <summary>
    /// Sets a slow aim (3 units per second) 0.5 units from Player.TurnPosition, on the runner's own
    /// side of the lateral axis. UpdateTurnDxDz carries out the move. Example: heading along z,
    /// TurnPosition.x 10 and x 8.8 give TurnXAim 9.5.
    /// </summary>
    public void DoMoveToCenter()
    {
        if (SystemControlCmp.CurrentState == GameState.Pause || SystemControlCmp.CurrentState == GameState.QueryRevive)
        {
            return;
        }

        Vector3 forward = base.transform.TransformDirection(Vector3.forward);
        this.TurnMultiple = 3f;
        if (forward == Vector3.forward || forward == Vector3.back)
        {
            if (Player.TurnPosition.x > base.transform.position.x)
            {
                TurnXAim = Player.TurnPosition.x - 0.5f;
            }
            else
            {
                TurnXAim = Player.TurnPosition.x + 0.5f;
            }
            TurnZAim = float.MinValue;
        }
        else
        {
            TurnXAim = float.MinValue;
            if (Player.TurnPosition.z > base.transform.position.z)
            {
                TurnZAim = Player.TurnPosition.z - 0.5f;
            }
            else
            {
                TurnZAim = Player.TurnPosition.z + 0.5f;
            }
        }
    }

    /// <summary>
    /// Returns an empty string while no clip has been set.
    /// </summary>
    public string GetCurrentAnimName() 
    {
        if (CurrentAnim == null)
            return string.Empty;
        else
            return CurrentAnim.name;
    }

    /// <summary>
    /// Injects a direction as if it had been swiped and buffered. Up or down is retried for 2.5 s
    /// through Update's buffer timer. Left or right waits 0.4 s and then becomes AutoMoveLeft or
    /// AutoMoveRight.
    /// </summary>
    public void BeginnerTureDirect(SlideDirction dir)
    {
        ClearPreviousCachedDirction();
        PreviousDir = dir;
        if (dir == SlideDirction.Down || dir == SlideDirction.Up)
        {
            PreviousDirTime = PreviousDirTimeConstJump;
        }
        else
        {
            PreviousDirTime = PreviousDirTimeConstDir;
        }
    }
}
