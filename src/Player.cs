/*
 * Runs one play session for the player character in a Unity scene. Each frame Update copies the
 * distance from MapManager into Statistics, raises the motor's forward speed at distance
 * thresholds, counts down the CiTie effect, checks the vertical bounds and settles any coin
 * reported through the static PlayerHitCoin/CoinPlayerHit pair. OnTriggerEnter routes trigger
 * contacts by tag into hit-point loss, turn markers, pickups and beginner prompts. LostHP decides
 * between revive, store or a new game once BloodNum reaches zero. Start must run before Update or
 * LostHP because it caches the motor, control and label components; Restart and resetBlood put a
 * run back to its starting state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    //Player hp
    public const int DieHP = 99;

    /// <summary>
    /// Seconds left on the CiTie effect. Update counts it down with smoothDeltaTime only while
    /// CiTieAction is true.
    /// </summary>
    public static float CiTieTime;
    /// <summary>
    /// CiTieDis and CiTieMultiple are written on a CiTie pickup but never read inside this class.
    /// </summary>
    public static float CiTieDis;
    public static int CiTieMultiple;

    /// <summary>
    /// Refreshed at the top of every Update, so it lags the real transform by at most one frame.
    /// </summary>
    public static Vector3 PlayerPosition;
    public static bool CiTieAction = false;

    /// <summary>
    /// Only set to false inside this class. Update treats it as a one-slot mailbox: it reads
    /// CoinPlayerHit, credits that coin, then clears the flag, so one coin is handled per frame.
    /// </summary>
    public static bool PlayerHitCoin;
    public static Coin CoinPlayerHit;

    public Beginner BeginnerIns;
    public SystemControl SystemControlCmp;
    public GameObject CiTieAnim;
    public MusicManager MusicManagerIns;
    private CharacterMotor pMotor = null;
    /// <summary>
    /// Gold gathered in the current run, from both coins and chests. It mirrors into
    /// Statistics.CurrentGoldCount.
    /// </summary>
    private int CoinCount = 0;
    private PlayerControl playerControl = null;
	
	public bool enableDirection = false; //Process the Direction and Gravity.
	public bool createTurn = false; //Process the obstacle.
	/// <summary>
	/// Position of the last DIRECTION or SMALLDIRECTION trigger entered; reset to zero on Start and
	/// Restart.
	/// </summary>
	public Vector3 TurnPosition = Vector3.zero;
	
	public Camera MainCamera;
	public Camera ParticleCamera;
	public GameObject BaoXiangGoldAnim;
	public GameObject GoldStarAnim;
    public GameObject StatisticsGameObject;
    private Statistics StatisticsIns = null;
    public MapUpdate MapManager = null;
	
	/// <summary>
	/// Parallel tables indexed by difficulty level: DifficultyMeters[n] is the distance that
	/// unlocks level n, and DifficultySpeeds[n] is its forward speed. Speeds needs at least as many
	/// entries as Meters, and entry 0 is the starting speed.
	/// </summary>
	public float[] DifficultySpeeds;
	public int[] DifficultyMeters;
	public int DifficultyCurrentLevel = 0;
	/// <summary>
	/// Set in Start to DifficultyMeters.Length - 1, so a four-entry table allows levels 0 through
	/// 3.
	/// </summary>
	private int DifficultyMaxLevel = 0;
	
	/// <summary>
	/// Base values for the run-animation formula in CheckMaxForwardSpeed.
	/// </summary>
	private float StartSpeed;
    private float StartAnimSpeed;
	
	public AimFollowPlayer AimFollowPlayerIns;
	
	//数字
	//0,1,2,3,4,5,6,7,8,9,{，},y
	public GameObject[] Numbers;
    public HeartsControl heartsControl;
	
	public float NumberWidth;
	public float NumberHeight;
	public float NumberInterval;

    //血量配置
    private int MaxBloodNum = 0;
    /// <summary>
    /// Current hit points. The value can go below zero when a DieHP hit lands, for example 3 - 99 =
    /// -96.
    /// </summary>
    public int BloodNum = 0;
    /// <summary>
    /// ResetHearts drives the first ten entries, so the array needs at least ten objects when it is
    /// not empty.
    /// </summary>
    public GameObject[] hearts;

    //吃金币
    private int goldcount = 0;
    private bool iseatgold;
    private float timeAfterEat =0;

    //碎叶子特效
    public GameObject shuyeParticleEmitter;
    //血量特效
    public GameObject LostHPAnim;
    private UILabel LostHPLabel;
    //吃金币特效
    public GameObject StarGoldAnim;

    public GameObject GestureObj;

    // 游戏中统计字段
    public int JumpCount = 0;
    public int SaveJumpCount = 0;
    public int RollCount = 0;
    public int SaveRollCount = 0;

    public int TaskCoinCount = 0;
    public int SaveTaskCoinCount = 0;

    public int MeterCount = 0;
    public int SaveMeterCount = 0;
    public int EatCitieCount = 0;


    public int TaskLostHp = 0;

    public int EatBaoxiangCount = 0;
    public int UseDragCount = 0;
    public int SavePlayGameTimes = 0;    //玩游戏次数
    public int ChallengeCount = 0;


    //成就
    public int SaveUseDragCount_Ach = 0;

    public int SaveMeterCount_Ach = 0;
    public int SaveJumpCount_Ach = 0;
    public int SaveRollCount_Ach = 0;
    public int SaveEatBaoxiangCount_Ach = 0;

    public int MaxHP_Ach = 0;
    public int ChengHao_Ach = 0;

    public int RiseFullAbility_Ach = 0;

    public bool GameFail = false;

    public GameObject[] model;

    /// <summary>
    /// flashnum is the number of blink cycles left. Each cycle lasts 0.3 s: the renderers are
    /// hidden after 0.15 s and shown again at 0.3 s.
    /// </summary>
    private int flashnum = 0;
    private bool flashDone;
    private float flashtime=0;

    public Vector3 StartPosition = Vector3.zero;
    public Vector3 StartAngle = Vector3.zero;
    /// <summary>
    /// Starts at 1, so the coin sound plays on the first, third, fifth and later odd-numbered coins
    /// only.
    /// </summary>
    private int num_Coin = 1;

    public event delegate_FallDown Event_FallDown;

    /// <summary>
    /// Caches sibling components and derived difficulty data. The statements ahead of resetBlood
    /// run first so that the hearts and gold burst start from a clean state.
    /// </summary>
    void Start()
    {
        this.CoinCount = 0;

        this.pMotor = GetComponent<CharacterMotor>();
        this.playerControl = GetComponent<PlayerControl>();

        if (this.StatisticsGameObject != null)
        {
            this.StatisticsIns = this.StatisticsGameObject.GetComponent<Statistics>();
        }

        this.DifficultyMaxLevel = this.DifficultyMeters.Length - 1;
        this.TurnPosition = Vector3.zero;
        // Level 0 speed is kept as the base for later animation-speed scaling.
        this.StartSpeed = this.DifficultySpeeds[0];
		
		this.StartAnimSpeed = 1.5f;
		
		//保存起始信息
		if ( this.StartPosition == Vector3.zero )
		{
			this.StartPosition 	= this.transform.position;
			this.StartAngle 	= this.transform.eulerAngles;
		}
        resetBlood();
        


        // LostHPAnim must have a child named "lostnum" with a UILabel, or LostHP has no label to
        // write to.
        Transform TransLostHPLabel = LostHPAnim.transform.Find("lostnum");

        LostHPLabel = TransLostHPLabel.GetComponent<UILabel>();
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Clears only the per-run counters. The Save* totals, TaskCoinCount, SaveTaskCoinCount and
    /// BloodNum are left untouched.
    /// </summary>
    public void ResetValue()
    {
        CoinCount = 0;
        EatCitieCount = 0;
        TaskLostHp = 0;

        JumpCount = 0;   
        RollCount = 0;
        
        EatBaoxiangCount = 0;
        UseDragCount = 0;
        MeterCount = 0;
    }

    /// <summary>
    /// Adds this run's distance to both career totals before anything else. MeterCount still holds
    /// the finished run's value here, because Update overwrites it only on the next frame.
    /// </summary>
    public void Restart()
    {       
        //记录生涯公里数
        SaveMeterCount += MeterCount;
        DataManager.SaveMeterCount = SaveMeterCount;

        SaveMeterCount_Ach += MeterCount;
        DataManager.SaveMeterCount_Ach = SaveMeterCount_Ach;
        GameFail = false;

		TurnPosition = Vector3.zero;
        // ClearState resets the motor and hides CiTieAnim; the transform is then moved back to the
        // saved start pose.
        ClearState();
        enableDirection = false;
        createTurn = false;

        Player.CiTieAction = false;
		
		transform.position = StartPosition;
		transform.eulerAngles = StartAngle;
		
		playerControl.Restart();
        // Restores full hit points from the store value, which may have changed since the last
        // run.
        resetBlood();
    }

    /// <summary>
    /// Advances at most one difficulty level per call. For example, at level 1 it waits until
    /// CurrentMeter reaches DifficultyMeters[2].
    /// </summary>
    private void CheckMaxForwardSpeed()
    {
        int count = this.StatisticsIns.CurrentMeter;

        if (this.DifficultyCurrentLevel < this.DifficultyMaxLevel
            && count >= this.DifficultyMeters[this.DifficultyCurrentLevel + 1])
        {
            ++this.DifficultyCurrentLevel;
            this.pMotor.movement.maxForwardSpeed = this.DifficultySpeeds[this.DifficultyCurrentLevel];
			
			// Run animation speed grows with the relative speed gain: StartAnimSpeed 1.5,
			// StartSpeed 10 and a new max of 15 give 1.5 + 5/10 * 2 = 2.5.
			float newAnimSpeed = this.StartAnimSpeed 
				+ (pMotor.movement.maxForwardSpeed - this.StartSpeed) 
				/ this.StartSpeed * 2f;
			
			if ( newAnimSpeed > 3f )
				newAnimSpeed = 3f;
				
			if ( this.playerControl.Model.animation["run"].speed < newAnimSpeed )
				this.playerControl.Model.animation["run"].speed = newAnimSpeed;
        }    
    }

    /// <summary>
    /// Statistics, the challenge check, the gold display, the hearts and the damage flash run in
    /// every game state. Everything after the state check runs only in Normal or PrepareRun.
    /// </summary>
    void Update()
    {
        PlayerPosition = this.transform.position;

        //统计数据
        int count = this.MapManager.GetCurrentMetersRun();
        

        //更新单次数据
        StatisticsIns.CurrentMeter = count;
        MeterCount = count;
        
        // 挑战模式剩余公里数
        if (RankManager.Instance.ChallengeMode)
        {
            // Remaining challenge distance is the target Fraction minus the meters run. Success is
            // signalled once it reaches zero or below.
            RankManager.Instance.surplusFraction = RankManager.Instance.Fraction - count;
            if (RankManager.Instance.surplusFraction <= 0)
            {
                RankManager.Instance.IsGameSuccess = true;
                ChallengeCount++;
                SystemControl.Instance.ChallengeGameSuccess();
            }
        }
        // The timer is reset by each pickup. After 0.5 s of no pickups, the burst is over.
        timeAfterEat += Time.deltaTime;
        if (timeAfterEat > 0.5f)
        {
            iseatgold = false;
        }

        // Shows the accumulated burst total once, then clears it so it is not shown again.
        if (!iseatgold&&goldcount>0)
        {
            Transform GoldNumber=StarGoldAnim.transform.Find("GoldNumbers");
            UILabel goldnum=(UILabel)GoldNumber.GetComponent("UILabel");
            goldnum.text=goldcount.ToString();
            StarGoldAnim.SetActive(true);
            goldcount=0;
        }
        // Hearts are redrawn every frame from BloodNum, so any outside change to BloodNum shows up
        // at once.
        ResetHearts(BloodNum);

        // Blink sequence started by LostHP. With flashnum 4 it takes 4 × 0.3 = 1.2 s, after which
        // flashDone stops further work.
        if (!flashDone)
        {
            flashtime += Time.deltaTime;
            if(flashnum>0&&flashtime>0.15f)
            {
                for(int i =0;i<model.Length;i++)
                {
                    model[i].renderer.enabled=false;
                } 
            }
            if (flashnum > 0 && flashtime > 0.3f)
            {
                for (int i = 0; i < model.Length; i++)
                {
                    model[i].renderer.enabled = true;
                }
                --flashnum;
                flashtime = 0;
            }
            if (flashnum == 0)
            {
                flashDone = true;
            }

        }


        if ( this.SystemControlCmp.CurrentState != GameState.Normal
			&& this.SystemControlCmp.CurrentState != GameState.PrepareRun )
		{
			return;
		}

		// Difficulty only climbs in Normal, not during PrepareRun.
		if ( this.SystemControlCmp.CurrentState == GameState.Normal )
		{
			CheckMaxForwardSpeed();
		}
		
		if ( Player.CiTieAction )
		{
			CiTieTime -= Time.smoothDeltaTime;

			if ( CiTieTime <= 0 )
			{
				Player.CiTieAction = false;

                this.CiTieAnim.SetActive(false);
			}
		}

        // Leaving the band from -4 to 9.5 on the y axis counts as a fall. The revive query is not
        // re-raised while a revive or drag-purchase query is already open.
        if (this.transform.position.y < -4 || this.transform.position.y > 9.5)
        {
            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive && this.SystemControlCmp.CurrentState != GameState.QueryBuyDrag)
            {
                    this.MusicManagerIns.PlayFallInWater();
                    this.SystemControlCmp.QuereRevive();
            }
        }

        // Each coin feeds the burst display, the run count, the task count, the career task count
        // and the global gold total, and adds 200 to the score.
        if ( Player.PlayerHitCoin )
        {
            iseatgold = true;
            Coin coin = Player.CoinPlayerHit;
            goldcount += coin.CoinCount;
            timeAfterEat = 0;
            this.CoinCount += coin.CoinCount;
            // TaskCoinCount is set to CoinCount here, so chest gold already in CoinCount is
            // reflected too.
            this.TaskCoinCount = this.CoinCount;
            this.SaveTaskCoinCount += coin.CoinCount;
            DataManager.SaveTaskCoinCount = this.SaveTaskCoinCount;
            DataManager.GetInstance().AddToTatalGoldCount(coin.CoinCount);

            if (this.StatisticsGameObject != null)
            {
                this.StatisticsIns.CurrentGoldCount = this.CoinCount;
                this.StatisticsIns.CurrentScore += 200;
            }
            if (num_Coin % 2 == 1)
            {
                this.MusicManagerIns.PlayGold();
            }
            ++num_Coin;
            Player.PlayerHitCoin = false;

        }
        
	}

    void DestroyBloodNumber()
    { 
           
    }

    //Lostvalue(Count)扣血   LostvalueType扣血类型
    void LostHP(int LostValue, string HurtType)
    {
        AddCounts(this.TaskLostHp, out this.TaskLostHp);
        LostHPLabel.text = LostValue.ToString();
        LostHPAnim.SetActive(true);
        SystemControlCmp.DoShake(1);

        // Hearts are refreshed straight away rather than waiting for the next Update.
        BloodNum = BloodNum - LostValue;
        
        ResetHearts(BloodNum);
        // At zero or below, beginners get a fresh game. Otherwise a store-provided maximum of 10
        // or more, or a DieHP hit, opens the revive prompt, and anything else opens the store
        // prompt. Example: maximum 3 and a 1-point hit at 1 HP shows the store prompt; a WATER hit
        // at the same moment shows revive.
        if (BloodNum <= 0)
        {
            // 0分-1分的血量扣除
            if (DataManager.IsBeginner)
            {
                foreach (Transform child in this.GestureObj.transform)
                {
                    child.gameObject.SetActive(false);
                }
                this.SystemControlCmp.LoadNewGame();
                return;
            }
            else
            {
                StoreManager storeManager = StoreManager.GetInstance();
                int maxBloodNum = storeManager.getXueLianginfo();

                if (maxBloodNum >= 10)
                    this.SystemControlCmp.QuereRevive();
                else if (LostValue == Player.DieHP)  //是由于掉入冷水或者狼血清扣血从1变成0
                    this.SystemControlCmp.QuereRevive();
                else
                    this.SystemControlCmp.ShowQueryGotoStore();
            }


           
        }
        else if (BloodNum == 1)
        {
            SystemControlCmp.ActiveCatcher(9999999f);
        }
        else
        {
            SystemControlCmp.ActiveCatcher(10f);
           
        }

        //开启扣血闪烁
        flashDone=false;
        flashnum = 4;
       
        
    }

    /// <summary>
    /// Builds a floating number 4 units above the player. Glyph 13 goes at -NumberInterval - 0.2,
    /// glyph 10 at the origin at 0.8 scale, and the k-th digit (counting from 1) at k ×
    /// NumberInterval. With NumberInterval 0.5, the second digit sits at x = 1.0.
    /// </summary>
    void DrawNumbers(int LostValue)
    {
        List<int> newList=CommonFuns.GetNumbers(LostValue);

        GameObject character=(GameObject)Instantiate(Numbers[13]);
        character.transform.parent=this.transform;
        character.transform.localScale=new Vector3(1,1,1);
        Vector3 posC=character.transform.localPosition;
        posC.x=-NumberInterval-0.2f;
        posC.y=4;
        posC.z=0;
        character.transform.localPosition=posC;
        character.transform.localEulerAngles=new Vector3(0,0,0);

        GameObject character2=(GameObject)Instantiate(Numbers[10]);
        character2.transform.parent=this.transform;
        character2.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
        Vector3 posC2=character2.transform.localPosition;
        posC2.x=0;
        posC2.y=4;
        posC2.z=0;
        character2.transform.localPosition=posC2;
        character2.transform.localEulerAngles=new Vector3(0,0,0);

        for(int i=0;i<newList.Count;)
        {
            int index=newList[i]; 
            GameObject LostHpNum=(GameObject)Instantiate(Numbers[index]);
            LostHpNum.transform.parent=this.transform;
            LostHpNum.transform.localScale=new Vector3(1,1,1);
            Vector3 pos=LostHpNum.transform.localPosition;
            // The index is incremented inside this expression, so the first digit lands at 1 ×
            // NumberInterval and the loop advances without a separate step.
            pos.x=(++i)*NumberInterval;
            pos.y=4;
            pos.z=0;
            LostHpNum.transform.localPosition=pos;
            LostHpNum.transform.localEulerAngles=new Vector3(0,0,0);
        }

    }

    /// <summary>
    /// Same layout as DrawNumbers but with glyphs 12 and 11, and a prefix offset of -0.1 instead of
    /// -0.2.
    /// </summary>
    void DrawGoldNumbers(int LostValue)
    {
        List<int> newList = CommonFuns.GetNumbers(LostValue);

        GameObject character = (GameObject)Instantiate(Numbers[12]);
        character.transform.parent = this.transform;
        character.transform.localScale = new Vector3(1, 1, 1);
        Vector3 posC = character.transform.localPosition;
        posC.x = -NumberInterval * 1 - 0.1f;
        posC.y = 4;
        posC.z = 0;
        character.transform.localPosition = posC;
        character.transform.localEulerAngles = new Vector3(0, 0, 0);

        GameObject character2 = (GameObject)Instantiate(Numbers[11]);
        character2.transform.parent = this.transform;
        character2.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Vector3 posC2 = character2.transform.localPosition;
        posC2.x = 0;
        posC2.y = 4;
        posC2.z = 0;
        character2.transform.localPosition = posC2;
        character2.transform.localEulerAngles = new Vector3(0, 0, 0);

        for (int i = 0; i < newList.Count; i++)
        {
            int index = newList[i];
            GameObject LostHpNum = (GameObject)Instantiate(Numbers[index]);
            LostHpNum.transform.parent = this.transform;
            LostHpNum.transform.localScale = new Vector3(1, 1, 1);
            Vector3 pos = LostHpNum.transform.localPosition;
            pos.x = (i + 1) * NumberInterval;
            pos.y = 4;
            pos.z = 0;
            LostHpNum.transform.localPosition = pos;
            LostHpNum.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

    }

    /// <summary>
    /// Marks the gold burst as active with zero gold, so no stale total is shown. Then it reloads
    /// the maximum from the store and records it for achievements.
    /// </summary>
    public void resetBlood()
    {
        iseatgold=true;
        goldcount=0;
        timeAfterEat=0;
        MaxBloodNum = StoreManager.GetInstance().getXueLianginfo();
        MaxHP_Ach = MaxBloodNum;
        BloodNum = MaxBloodNum;
        ResetHearts(BloodNum);
    }

    /// <summary>
    /// Turns on the first Num of ten heart slots. Num 3 lights slots 0-2 and hides 3-9, and zero or
    /// negative hides all. An empty array skips the work.
    /// </summary>
    void ResetHearts(int Num)
    {
        if (hearts.Length != 0)
        {
            for (int i = 0; i < 10; i++)
            {
                if (i < Num)
                    hearts[i].SetActive(true);
                else
                    hearts[i].SetActive(false);
            }
        }
    }
	
	/// <summary>
	/// Contacts are ignored while paused or already asking to revive. The tags are tested in order,
	/// and the first match handles the contact.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{		
		if ( this.SystemControlCmp.CurrentState == GameState.Pause
			|| this.SystemControlCmp.CurrentState == GameState.QueryRevive )
		{
			return;
		}
		
		if ( other.gameObject.tag == "SUCCESS" )
		{
		}
		else if ( other.gameObject.tag == "CATCHER" )
		{
			// CATCHER and BARRIER go straight to the revive query without any hit-point loss.
			this.SystemControlCmp.QuereRevive();
		}
		else if ( other.gameObject.tag == "DIRECTION" )
		{
			this.TurnPosition = other.gameObject.transform.position;
			this.enableDirection = true;
			// A DIRECTION marker also sets createTurn. SMALLDIRECTION clears it, and only a
			// DIRECTION exit clears enableDirection.
			this.createTurn = true;
		}
		else if ( other.gameObject.tag == "WATER" )
		{

            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive && this.SystemControlCmp.CurrentState != GameState.QueryBuyDrag)
            {
                // The fail handler receives BloodNum before LostHP subtracts DieHP.
                this.SystemControlCmp.GameFailRushIntoSea(this.BloodNum);

                LostHP(Player.DieHP, "WATER");
                this.MusicManagerIns.PlayFallInWater();
            }
        }
		else if ( other.gameObject.tag == "GF_SHIQIAOSLIDEROAD" )
		{

            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                this.SystemControlCmp.GameFailRushIntoSea(this.BloodNum);
                LostHP(Player.DieHP, "GF_SHIQIAOSLIDEROAD");
            }
        }
		else if ( other.gameObject.tag == "GF_SHIQIAODUANCEN" )
		{
            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                this.SystemControlCmp.GameFailRushIntoSea(this.BloodNum);
                LostHP(Player.DieHP, "GF_SHIQIAODUANCEN");
            }
		}
		else if ( other.gameObject.tag == "GF_SHIQIAOTIAO" )
		{

            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                LostHP(1, "GF_SHIQIAOTIAO");
            }
        }
		else if ( other.gameObject.tag == "GF_SHIQIAOHUA" )
		{

            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                LostHP(1, "GF_SHIQIAOHUA");
            }
		}
		else if ( other.gameObject.tag == "GF_MUQIAOBANCHE" )
		{

            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                LostHP(1, "GF_MUQIAOBANCHE");
            }
		}
		else if ( other.gameObject.tag == "GF_MUQIAODUANCEN" )
		{

            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                LostHP(Player.DieHP, "GF_MUQIAODUANCEN");
            }
		}
		else if ( other.gameObject.tag == "GF_MUQIAOSHUICHE" )
		{

            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                LostHP(1, "GF_MUQIAOSHUICHE");
            }
		}
		else if ( other.gameObject.tag == "GF_SHITAIZHUZI" )
		{

            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                LostHP(1, "GF_SHITAIZHUZI");
            }
		}
		else if (other.gameObject.tag == "GF_SHITAIDUANCEN")
		{
			
            if (this.SystemControlCmp.CurrentState != GameState.QueryRevive)
            {
                this.SystemControlCmp.GameFailRushIntoSea(this.BloodNum);
                LostHP(Player.DieHP, "GF_SHITAIDUANCEN"); 
            }
		}
		else if ( other.gameObject.tag == "SMALLDIRECTION" )
		{
			this.TurnPosition = other.gameObject.transform.position;
			this.enableDirection = true;
			
			this.createTurn = false;
		}
		else if ( other.gameObject.tag == "BARRIER" )
		{
            this.SystemControlCmp.QuereRevive();
		}
		else if ( other.gameObject.tag == "SMALLBARRIER" )
		{
			// A one-point hit that falls under the state guard at the top of the method.
			LostHP(1, "SMALLBARRIER");  
		}
        else if (other.gameObject.tag == "HIDESTART")
        {
            this.SystemControlCmp.HideStartScence();
        }
		else if ( other.gameObject.tag == "BAOXIANG" )
		{			
			

			// AddCounts adds one to each counter; the run count and the achievement total both
			// rise per chest.
			AddCounts(this.EatBaoxiangCount, out this.EatBaoxiangCount);
			AddCounts(this.SaveEatBaoxiangCount_Ach, out this.SaveEatBaoxiangCount_Ach);
			DataManager.SaveEatBaoxiangCount_Ach = this.SaveEatBaoxiangCount_Ach;

			BaoXiang selectedBaoXiang = other.gameObject.GetComponent<BaoXiang>();
			int goldCount = selectedBaoXiang.GetGoldCount();
			goldcount += goldCount;
			iseatgold = true;
			timeAfterEat = 0;

			this.CoinCount += goldCount;
			// Unlike the coin path, TaskCoinCount is raised by the chest amount rather than copied
			// from CoinCount.
			this.TaskCoinCount += goldCount;

			this.SaveTaskCoinCount += goldCount;
			DataManager.GetInstance().Save_TaskCoinCount(this.SaveTaskCoinCount);
			DataManager.GetInstance().AddToTatalGoldCount(goldCount);
			
			if ( this.StatisticsGameObject != null )
			{
				this.StatisticsIns.CurrentGoldCount = this.CoinCount;
				// A chest adds 1000 to the score, against 200 for a coin.
				this.StatisticsIns.CurrentScore += 1000;
			}

            this.MusicManagerIns.PlayBaiBaoXiang();

			// Deactivating the chest stops it from triggering again.
			other.gameObject.SetActive(false);
		}
		else if ( other.gameObject.tag == "CITIE" )
		{
			AddCounts(this.EatCitieCount, out this.EatCitieCount);
			
			CiTie selectedCiTie = other.gameObject.GetComponent<CiTie>();
			
			int time;
			int multiple;
			// The duration and multiplier come from the touched object. The range comes from
			// AppConfigs, so every pickup uses the same distance.
			selectedCiTie.GetCiTieInfo(out time, out multiple);
			
			Player.CiTieAction = true;
			Player.CiTieDis = AppConfigs.Store_CiTieValidDistance;
			Player.CiTieTime = time;
			Player.CiTieMultiple = multiple;
			
			other.gameObject.SetActive(false);
			
			this.CiTieAnim.SetActive(true);
            this.SystemControlCmp.CiTieEffectAnim.SetActive(true);			
		}
		else if ( other.gameObject.tag == "SHIQIAOBARRIER_LEFT" || other.gameObject.tag == "SHIQIAOBARRIER_RIGHT" )
		{
            // Stops any automatic sideways move and recenters the player before taking one point.
            this.playerControl.AutoMoveLeft = false;
            this.playerControl.AutoMoveRight = false;
            this.playerControl.DoMoveToCenter(); 

			LostHP(1, "SHIQIAOBARRIER_RIGHT"); 
		}
		else if ( other.gameObject.tag == "MUQIAOBARRIER_LEFT" || other.gameObject.tag == "MUQIAOBARRIER_RIGHT" )
		{
		}
		else if ( other.gameObject.tag == "SHOWFOG" )
		{
			this.SystemControlCmp.ShowFog();
		}
        else if (other.gameObject.tag == "BEGINCALCULATE")
        {
            this.SystemControlCmp.StartCalculate();
        }
        else if (other.gameObject.tag == "ShowBeginnerTurnRight")
        {
            BeginnerIns.PlayRightAnim();
            this.SystemControlCmp.SetBeginnerGesture(SlideDirction.Right);
        }
        else if (other.gameObject.tag == "ShowBeginnerTurnLeft")
        {
            BeginnerIns.PlayLeftAnim();
            this.SystemControlCmp.SetBeginnerGesture(SlideDirction.Left);
        }
        else if (other.gameObject.tag == "ShowBeginnerTurnUp")
        {
            BeginnerIns.PlayUpAnim();
            this.SystemControlCmp.SetBeginnerGesture(SlideDirction.Up);
        }
        else if (other.gameObject.tag == "ShowBeginnerTurnDown")
        {
            BeginnerIns.PlayDownAnim();
            this.SystemControlCmp.SetBeginnerGesture(SlideDirction.Down);
        }
        else if (other.gameObject.tag == "ShowBeginnerTurnGravity")
        {
            this.BeginnerIns.PlayMobileShake();
        }
        else if (other.gameObject.tag == "ShowBeginnerEnd")
        {
            GameObject slideNode = this.GestureObj.transform.Find("MobileShake").gameObject;
            slideNode.SetActive(false);
            this.SystemControlCmp.BeginnerEnd();
        }
	}
	
	/// <summary>
	/// Only a DIRECTION exit clears enableDirection. The beginner exits hide their gesture hint and
	/// return the game to Normal.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
        if (other.tag == "DIRECTION")
        {
            this.enableDirection = false;
        }
        else if (other.tag == "SHIQIAOBARRIER_LEFT" ||
                 other.tag == "MUQIAOBARRIER_LEFT" ||
                 other.tag == "SHIQIAOBARRIER_RIGHT" ||
                 other.tag == "MUQIAOBARRIER_RIGHT")
        {
        }
        else if (other.tag == "ShowBeginnerTurnRight")
        {
            GameObject slideRight = this.GestureObj.transform.Find("TurnRight").gameObject;
            slideRight.SetActive(false);
            this.SystemControlCmp.SetCurrentState(GameState.Normal, 0f);
        }
        else if (other.tag == "ShowBeginnerTurnLeft")
        {
            GameObject slideLeft = this.GestureObj.transform.Find("TurnLeft").gameObject;
            slideLeft.SetActive(false);
            this.SystemControlCmp.SetCurrentState(GameState.Normal, 0f);
        }
        else if (other.tag == "ShowBeginnerTurnUp")
        {
            GameObject slideUp = this.GestureObj.transform.Find("TurnUp").gameObject;
            slideUp.SetActive(false);
            this.SystemControlCmp.SetCurrentState(GameState.Normal, 0f);
        }
        else if (other.tag == "ShowBeginnerTurnDown")
        {
            GameObject slideDown = this.GestureObj.transform.Find("TurnDown").gameObject;
            slideDown.SetActive(false);
            this.SystemControlCmp.SetCurrentState(GameState.Normal, 0f);
        }
	}
	
	void OnCollisionEnter( Collision collision )
	{
	}

	/// <summary>
	/// True while PlayerControl reports the "tang" animation, the same name PlayerCatcher plays for
	/// lying down.
	/// </summary>
	public bool IsLieDown()
	{
		if( GetPlayerControl().GetCurrentAnimName() == "tang" )
			return true;
		return false;
	}

	public bool IsInAir()
	{
		return this.pMotor.IsGrounded() == false;
	}

	/// <summary>
	/// Lazy lookup, so the getters work even if Start has not run yet.
	/// </summary>
	PlayerControl GetPlayerControl()
	{
		if( this.playerControl == null )
		{
			this.playerControl = GetComponent("PlayerControl") as PlayerControl;
		}
		return this.playerControl;
	}

	GameObject GetModel()
	{
		return GetPlayerControl().Model;
	}

	/// <summary>
	/// Fetches the motor on demand, so the speed can be read or set before Start.
	/// </summary>
	public float GetMaxSpeed()
	{
		if ( pMotor == null )
		{
			pMotor = GetComponent("CharacterMotor") as CharacterMotor;
		}
		return this.pMotor.movement.maxForwardSpeed;
	}
	
	public void SetMaxSpeed(float speed)
	{
		if ( this.pMotor == null )
		{
			this.pMotor = GetComponent("CharacterMotor") as CharacterMotor;
		} 
		this.pMotor.movement.maxForwardSpeed = speed;
	}
	
	/// <summary>
	/// Leaves the motor facing forward, ungrounded, not controllable and detached from any moving
	/// platform, and hides the CiTie effect.
	/// </summary>
	public void ClearState()
	{
        playerControl.Restart();
        pMotor.movement.velocity = Vector3.forward;
        pMotor.movement.frameVelocity = Vector3.forward;
        pMotor.movement.hitPoint = Vector3.zero;
        pMotor.movement.lastHitPoint = Vector3.zero; 
        pMotor.movingPlatform.activePlatform = null;
        pMotor.movingPlatform.newPlatform = false;
        pMotor.movingPlatform.enabled = false;
        pMotor.inputMoveDirection = Vector3.forward;
        pMotor.grounded = false;
        pMotor.inputJump = false;
        pMotor.SetControllable(false);
        pMotor.sliding.slidingSpeed = 0;

        CiTieAnim.SetActive(false);
	}
	
	public CharacterMotor GetCharacterMotor()
	{
		if ( this.pMotor == null )
		{
			this.pMotor = GetComponent<CharacterMotor>();
		}
		
		return this.pMotor;
	}

	/// <summary>
	/// Projects the player's screen position into the particle camera's world at the spawned
	/// effect's own depth, so the effect shows over the player.
	/// </summary>
	public void PlayGoldAnim()
	{
		GameObject go = (GameObject)Instantiate(this.BaoXiangGoldAnim);
		Vector3 partPos = this.ParticleCamera.WorldToScreenPoint(go.transform.position);
		Vector3 camPos = this.MainCamera.WorldToScreenPoint(this.transform.position);
		
		camPos.z = partPos.z;
		Vector3 result = this.ParticleCamera.ScreenToWorldPoint(camPos);
		go.transform.position = result;
	}

	public void PlayStarAnim()
	{
		GameObject go = (GameObject)Instantiate(this.GoldStarAnim);
		// Parented to the player and placed 1.5 units above it, so it moves with the player.
		go.transform.parent = this.transform;
		Vector3 localPos = go.transform.localPosition;
		localPos.x = 0f;
		localPos.y = 1.5f;
		localPos.z = 0f;
		go.transform.localPosition = localPos;
	}
	
	public void BeginnerTureDirect( SlideDirction dir )
	{
		this.playerControl.BeginnerTureDirect(dir);
	}

    /// <summary>
    /// Sets count to num + 1. Passing the same field as both num and out is fine because num is
    /// copied before the write.
    /// </summary>
    public void AddCounts(int num, out int count)
    {
        count = num;
        ++count;
    }
}
