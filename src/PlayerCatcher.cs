/*
 * Moves a chaser that follows the player from behind. Each frame it mirrors the player's state as
 * an animation (lie, jump or run), moves toward a point Distance × disX behind the player, and
 * copies the player's rotation. CurrentAlign can shift that point half a unit to either side. Init
 * places it and sets its lifetime. The lifetime runs down only in Normal state; in the last 3
 * seconds the chaser drops back, and below zero it deactivates itself. Update gets Cls_Player
 * through GetPlayer before GetMaxSpeed needs it.
 */
using System;
using UnityEngine;

public class PlayerCatcher : MonoBehaviour
{
    public const string Str_AnimName_Run        = "run";
    public const string Str_AnimName_LieDown    = "tang";
    public const string Str_AnimName_Jump       = "jump";

    public SystemControl SystemControlIns;
    public PlayerLocationAlign CurrentAlign;
    
    public GameObject GO_Model;
    public GameObject GO_Player;

    private Player Cls_Player;
    private Transform Trans_Player;

    private float LiveTime;
    private float Distance;
    public float disX;

	void Start () 
    {
	    // Each instance gets its own random playback speeds within these ranges.
	    this.GO_Model.animation[Str_AnimName_LieDown].speed = UnityEngine.Random.Range( 0.8f, 1.3f );
        this.GO_Model.animation[Str_AnimName_Jump].speed    = UnityEngine.Random.Range( 0.8f, 1.3f );
        this.GO_Model.animation[Str_AnimName_Run].speed     = UnityEngine.Random.Range( 1.2f, 2f );
	}

    void Update()
    {
        Player playerScpt = this.GetPlayer();
        if ( playerScpt != null )
        {
            if ( playerScpt.IsLieDown() )
            {
                this.GO_Model.animation.Play(Str_AnimName_LieDown);
            }
            else if ( playerScpt.IsInAir() )
            {
                this.GO_Model.animation.Play(Str_AnimName_Jump);
            }
            else
            {
                this.GO_Model.animation.Play(Str_AnimName_Run);
            }
        }

        // While a revive is being asked, the gap is held at 0.5 each frame, pulling the chaser in
        // close.
        if ( this.SystemControlIns.CurrentState == GameState.QueryRevive )
        {
            this.Distance = 0.5f;
        }

        Vector3 currentPos = this.GO_Player.transform.position;
        Vector3 backPos = this.GetNewBackPos( currentPos, this.CurrentAlign );

        if ( this.SystemControlIns.CurrentState == GameState.Normal )
        {
            this.LiveTime -= Time.smoothDeltaTime;
        }

        // The step per frame is the player's max forward speed minus 3. At max speed 10 it can
        // move up to 7 units in one frame.
        Vector3 newPos = Vector3.MoveTowards( 	this.transform.position,
                                                backPos,
                						this.Cls_Player.GetMaxSpeed() - 3f );
        this.transform.position = newPos;
        this.transform.localEulerAngles = this.GO_Player.transform.localEulerAngles;
        
        // Below zero it hides itself and restores the default 2.5 gap for the next Init. In the
        // final 3 s the gap grows by 0.5 per second, from 2.5 to about 4.0.
        if ( this.LiveTime < 0 )
        {
            this.gameObject.SetActive( false );
            this.Distance = 2.5f;
        }
        else if ( this.LiveTime < 3f )
        {
            this.Distance += Time.smoothDeltaTime * 0.5f;
        }
    }

    /// <summary>
    /// Snaps straight to the back position, not easing in, and resets the gap to 2.5.
    /// </summary>
    public void Init( float liveTime )
    {
        this.LiveTime = liveTime;

        Vector3 currentPos = this.GO_Player.transform.position;
        Vector3 backPos = this.GetNewBackPos( currentPos, this.CurrentAlign );
        this.transform.position = backPos;
        this.transform.localEulerAngles = this.GO_Player.transform.localEulerAngles;

        this.Distance = 2.5f;
    }

    /// <summary>
    /// Goes back along the player's facing by Distance × disX; Distance 2.5 and disX 1 give 2.5
    /// units behind. Left or Right adds 0.5 sideways, and any other alignment stays centered.
    /// </summary>
    Vector3 GetNewBackPos( Vector3 pos, PlayerLocationAlign align )
    {
        pos += this.GO_Player.transform.TransformDirection(Vector3.back) * this.Distance * disX;  
        if ( align == PlayerLocationAlign.Left )
        {
            pos += this.GO_Player.transform.TransformDirection(Vector3.left) * 0.5f;
        }
        else if ( align == PlayerLocationAlign.Right )
        {
            pos += this.GO_Player.transform.TransformDirection(Vector3.right) * 0.5f;
        }
        else
        {
        }
        return pos;
    }

    Player GetPlayer()
    {
        if ( this.Cls_Player == null )
        {
            this.Cls_Player = this.GO_Player.GetComponent<Player>();
        }
        return this.Cls_Player;
    }
}
