/*
 * Generates an endless road ahead of the player one junction at a time. Each junction is either a
 * turn or a two-way fork taken from an object pool. It is placed past the end of the current
 * straight, with one or two new straights attached beyond it. The player's direction-change event
 * retires the old pieces into a queue and flags the next junction; Update then builds that
 * junction and, when CleanExpired is set, frees queued pieces one at a time on a timer. Shared
 * state tracks the road scene type, a countdown to the next scene change, short forced runs of a
 * repeated straight, an optional beginner sequence, and the distance run, which advances the
 * difficulty config. Start must run first to load the configs and lay the first straight and
 * junction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MapUpdate : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, not at creation, so it stays null until this component's Start has run.
    /// </summary>
    public static MapUpdate Instance;
    /// <summary>
    /// Distance thresholds, one per difficulty config. Index i+1 is the distance that must be
    /// exceeded to move to config i+1, so the array needs at least as many entries as
    /// ScenceDiffcultyCfgs.
    /// </summary>
    public int[] ScenceDiffcultyMeters;
    /// <summary>
    /// Difficulty configs in increasing order. Start overwrites slots 0–2 from the loaded config
    /// asset, so the array must have at least three slots.
    /// </summary>
    public ScenceCfg[] ScenceDiffcultyCfgs;
    public int ScenceDiffcultyCurrentIndex;
    private ScenceCfg CurrentScence;
    /// <summary>
    /// When false, expired road pieces pile up in go_ExpiredRoads and are only released by Restart.
    /// </summary>
    public bool CleanExpired;

    private int previouseTurn = -1;//在1-3随机转弯，如果与上次相等，就往下加
    /// <summary>
    /// Every placed road piece has its position y snapped to this value.
    /// </summary>
    public int defaultY = -5;

    /// <summary>
    /// Fallback gap used when the scene type matches none of the three bridge kinds.
    /// </summary>
    public int RoadUnitLength;
    public int ShiQiaoWidth;
    public int MuQiaoWidth;
    public int ShiTaiWidth;
    /// <summary>
    /// Footprint of the junction piece for the current scene type. It is used as the gap between a
    /// straight's centre and the junction's centre, and between the junction and the next
    /// straights.
    /// </summary>
    private int CurrentTurnWidth
    {
        get
        {
            if (CurrentScenceType == ScenceType.MuQiao)
            {
                return MuQiaoWidth;
            }
            else if (CurrentScenceType == ScenceType.ShiQiao)
            {
                return ShiQiaoWidth;
            }
            else if (CurrentScenceType == ScenceType.ShiTai)
            {
                return ShiTaiWidth;
            }
            else
            {
                return RoadUnitLength;
            }
        }
    }

    public SystemControl SystemControlIns;

    public PlayerControl PlayerControl;

    public GameObject go_DoubleDirection_ShiQiao;
    public GameObject go_RightDirction_ShiQiao;

    public GameObject go_DoubleDirection_MuQiao;
    public GameObject go_RightDirction_MuQiao;

    public GameObject go_DoubleDirection_ShiTai;
    public GameObject go_RightDirction_ShiTai;

    //直道
    public GameObject[] go_StraightRoads;
    private int go_StraightRoads_Count;

    /// <summary>
    /// FIFO queue of pieces the player has left behind. FreeInVisibleStraight releases the head
    /// entry at most once per CleanExpriredGOInterval.
    /// </summary>
    public List<GameObject> go_ExpiredRoads = new List<GameObject>();

    public ScenceType CurrentScenceType;
    public Difficulty CurrentDifficulty;

    /// <summary>
    /// Straight reached by turning left at go_NextTurn. It is null when the junction only turns
    /// right.
    /// </summary>
    public GameObject go_NexeLeftRoad;
    public GameObject go_NextRightRoad;
    public GameObject go_CurrentRoad;

    /// <summary>
    /// go_NextTurn is the junction ahead of the player. go_CurrentTurn is the junction being
    /// passed, which is shifted in by DoCreateTurn and expired on the next direction change.
    /// </summary>
    public GameObject go_NextTurn;
    public GameObject go_CurrentTurn;

    private Pool go_Pool;

    private Transform PlayerTransform;

    public GameObject StartScence;

    /// <summary>
    /// Every straight and junction fetched through the Pool_Get methods is appended here. Restart
    /// only clears the list.
    /// </summary>
    public List<GameObject> ActiveGameObjects;

    /// <summary>
    /// Accumulated path length, summed frame by frame, so turns count toward it rather than only
    /// straight-line distance from the start.
    /// </summary>
    public float MeterCurrentRun;

    /// <summary>
    /// Player position at the previous sample. It is initialised to the near edge of the first
    /// straight.
    /// </summary>
    private Vector3 MeterStartPosition;

    private bool MeterStartCalculate;

    private RoadTurn CurrentRoadTurn;

    private RoadUnitConfig Config;

    /// <summary>
    /// Base number of junctions between scene-change decisions. It is tripled while the scene is
    /// ShiQiao.
    /// </summary>
    public int ScenceChangeCount;
    /// <summary>
    /// Counts down once per junction. A new scene type is chosen only after it drops below zero.
    /// </summary>
    private int CurrentScenceChangeCount;
    /// <summary>
    /// While true, Pool_GetStraightGO returns a transition straight instead of a normal one. It is
    /// cleared after the junction's straights are built.
    /// </summary>
    private bool DoScenceChange;
    private ScenceType NextScenceType;
    private int ScenceMaxIndex;
    /// <summary>
    /// Minimum seconds between two frees from the expired queue.
    /// </summary>
    private float CleanExpriredGOInterval = 0.2f;
    private float CleanExpriredGOCurrentTime;
    /// <summary>
    /// True only while Start's roadStart runs, so the first straight cannot begin a usage pattern.
    /// </summary>
    private bool startRoad = false;

    /// <summary>
    /// A usage pattern forces a few consecutive junctions to repeat one straight prefab and follow
    /// a fixed turn rule.
    /// </summary>
    private bool StraightUsageBegin;
    private int StraightUsageCount;
    /// <summary>
    /// Last randomly chosen straight prefab. During a usage pattern every new straight reuses it.
    /// </summary>
    private GameObject StraightUsagePrefab;
    public StraightUsage CurrentStraightUsage;

    private bool IsBeginner;
    public Beginner BeginnerCtrl;
    /// <summary>
    /// Turn dictated by the beginner sequence for the next junction. RoadTurn.None means no
    /// override.
    /// </summary>
    private RoadTurn BeginnerTurn;

    /// <summary>
    /// Set by the direction-change event and consumed on the next Update, so junction building
    /// happens from Update rather than inside the event.
    /// </summary>
    private bool CreateTurnInMainThread;
    private Vector3 CreateTurnPlayerDir;
    private Vector3 CreateTurnPosition;

    /// <summary>
    /// Order matters here. Configs must be loaded before CurrentScence is read. The event
    /// subscription and PlayerTransform must exist before roadStart places the first pieces.
    /// </summary>
    void Start () {
		
        // The asset's bytes are parsed by ConfigManager into GameObjects whose first three carry
        // the difficulty ScenceCfg components.
        TextAsset textasset = Resources.Load("config") as TextAsset;
        MemoryStream stream = new MemoryStream(textasset.bytes);
        ConfigManager manager = ConfigManager.GetInstance();
        GameObject[] objs = manager.Read(stream);
        ScenceDiffcultyCfgs[0] = objs[0].GetComponent<ScenceCfg>();
        ScenceDiffcultyCfgs[1] = objs[1].GetComponent<ScenceCfg>();
        ScenceDiffcultyCfgs[2] = objs[2].GetComponent<ScenceCfg>();

        Instance = this;
        LoadBeginnerData();

        CurrentScenceType = ScenceType.ShiQiao;
        CurrentScence = ScenceDiffcultyCfgs[ScenceDiffcultyCurrentIndex];
        ScenceMaxIndex = ScenceDiffcultyCfgs.Length - 1;
        CurrentScenceChangeCount = ScenceChangeCount;

        MeterStartCalculate = false;
        MeterCurrentRun = 0f;

        go_Pool = Pool.GetInstance();
        ActiveGameObjects = new List<GameObject>();
        PlayerTransform = PlayerControl.gameObject.transform;

        PlayerControl.Event_ChangeDirection += Event_ChangeDirection;

        // The flag brackets only this call, so Restart's later roadStart runs with it false.
        startRoad = true;
        roadStart();
        startRoad = false;

        // Removing the handler before adding it keeps the subscription single even if Start ran
        // twice on this instance.
        SystemControlIns.event_GameActived -= event_GameActiveChange;
        SystemControlIns.event_GameActived += event_GameActiveChange;
        IsGameActivated = SystemControlIns.IsGameActived();
	}
    /// <summary>
    /// Cached activation state, kept current by the SystemControl event and checked every Update.
    /// </summary>
    private bool IsGameActivated;
    private void event_GameActiveChange(bool active)
    {
        IsGameActivated = active;
    }

    /// <summary>
    /// Reads the beginner flag and shows or hides the tutorial controller. When the flag is set,
    /// the tutorial is reset to its first step so its straights and turns drive generation.
    /// </summary>
    private void LoadBeginnerData()
    {
        IsBeginner = DataManager.IsBeginner;
        Debug.Log("this.IsBeginner" + this.IsBeginner);
        if (IsBeginner)
        {
            BeginnerCtrl.gameObject.SetActive(true);
            BeginnerCtrl.ResetCurrentStep();

        }
        else
        {
            BeginnerCtrl.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Returns generation to the state after Start: first difficulty, ShiQiao scene, no pending
    /// turn or usage pattern. It releases the live straights and junctions, drains the expired
    /// queue, and then lays a new first straight and junction.
    /// </summary>
    public void Restart()
    {
        LoadBeginnerData();

        ScenceDiffcultyCurrentIndex = 0;

        // Straights go back through RoadUnitConfig, while junctions go to the Pool; this matches
        // how each kind was fetched.
        FreeStraight(go_CurrentRoad);
        FreeStraight(go_NexeLeftRoad);
        FreeStraight(go_NextRightRoad);

        go_Pool.FreeGameObject(go_CurrentTurn);
        go_Pool.FreeGameObject(go_NextTurn);
        ActiveGameObjects.Clear();
        // Setting the timer to -1 before each call makes FreeInVisibleStraight free its head
        // immediately, since -1 minus a frame time is below zero. The loop therefore drains the
        // whole queue in one go.
        while (go_ExpiredRoads.Count > 0)
        {
            CleanExpriredGOCurrentTime = -1;
            FreeInVisibleStraight();
        }
        go_ExpiredRoads.Clear();

        CurrentScenceType = ScenceType.ShiQiao;
        CurrentScence = ScenceDiffcultyCfgs[0];
        ScenceMaxIndex = ScenceDiffcultyCfgs.Length - 1;
        NextScenceType = ScenceType.ShiQiao;

        go_NexeLeftRoad = null;
        go_NextRightRoad = null;
        go_CurrentRoad = null;

        go_NextTurn = null;
        go_CurrentTurn = null;

        MeterCurrentRun = 0f;
        CreateTurnInMainThread = false;
        StraightUsageBegin = false;
        // roadStart also resets MeterStartPosition, so the run distance restarts from the new
        // first straight.
        roadStart();
    }
    /// <summary>
    /// Null-tolerant release of a straight via RoadUnitConfig.
    /// </summary>
    void FreeStraight(GameObject go)
    {
        if (go != null)
        {
            RoadUnitConfig config = GetConfig();
            config.FreeRoad(go);
        }
    }
    /// <summary>
    /// Warms the pool with one instance per straight prefab of every enabled scene type in every
    /// difficulty config. It then adds one random transition per scene pair, one turn piece and one
    /// fork piece per scene type.
    /// </summary>
    void PreLoadRoads()
    {
        int count = 1;
        for (int i = 0; i < ScenceDiffcultyCfgs.Length; i++)
        {
            ScenceCfg cfg = ScenceDiffcultyCfgs[i];
            if (cfg.EnableMuQiao)
            {
                for (int j = 0; j < cfg.MuQiaoRoads.Length; j++)
                {
                    // Key format is "StraightRoad" + config index + scene type + prefab index, for
                    // example "StraightRoad0ShiQiao2".
                    string gostr = "StraightRoad" + i.ToString() + ScenceType.MuQiao.ToString() + j.ToString();

                    GameObject go = cfg.MuQiaoRoads[j];
                    go_Pool.PreLoadObject(gostr, go, count);
                }
            }

            if (cfg.EnableShiQiao)
            {
                for (int j = 0; j < cfg.ShiQiaoRoads.Length; j++)
                {
                    string gostr = "StraightRoad" + i.ToString() + ScenceType.ShiQiao.ToString() + j.ToString();
                    GameObject go = cfg.ShiQiaoRoads[j];
                    go_Pool.PreLoadObject(gostr, go, count);
                }
            }

            if (cfg.EnableShiTai)
            {
                for (int j = 0; j < cfg.ShiTaiRoads.Length; j++)
                {
                    string gostr = "StraightRoad" + i.ToString() + ScenceType.ShiTai.ToString() + j.ToString();
                    GameObject go = cfg.ShiTaiRoads[j];
                    go_Pool.PreLoadObject(gostr, go, count);
                }
            }

            // These five pairs are exactly the transitions GetScenceChangeGO can return; a MuQiao
            // start always yields a MuQiao-to-ShiQiao piece.
            GameObject tmpgo = GetScenceChangeGO(cfg, ScenceType.ShiQiao, ScenceType.MuQiao);
            if (tmpgo != null)
            {
                go_Pool.PreLoadObject("StraightRoadTurn" + i.ToString() + ScenceType.ShiQiao.ToString() + ScenceType.MuQiao.ToString(), tmpgo, count);
            }

            tmpgo = GetScenceChangeGO(cfg, ScenceType.ShiQiao, ScenceType.ShiTai);
            if (tmpgo != null)
            {
                go_Pool.PreLoadObject("StraightRoadTurn" + i.ToString() + ScenceType.ShiQiao.ToString() + ScenceType.ShiTai.ToString(), tmpgo, count);
            }


            tmpgo = GetScenceChangeGO(cfg, ScenceType.MuQiao, ScenceType.ShiQiao);
            if (tmpgo != null)
            {
                go_Pool.PreLoadObject("StraightRoadTurn" + i.ToString() + ScenceType.MuQiao.ToString() + ScenceType.ShiQiao.ToString(), tmpgo, count);
            }

            tmpgo = GetScenceChangeGO(cfg, ScenceType.ShiTai, ScenceType.ShiQiao);
            if (tmpgo != null)
            {
                go_Pool.PreLoadObject("StraightRoadTurn" + i.ToString() + ScenceType.ShiTai.ToString() + ScenceType.ShiQiao.ToString(), tmpgo, count);
            }

            tmpgo = GetScenceChangeGO(cfg, ScenceType.ShiTai, ScenceType.MuQiao);
            if (tmpgo != null)
            {
                go_Pool.PreLoadObject("StraightRoadTurn" + i.ToString() + ScenceType.ShiTai.ToString() + ScenceType.MuQiao.ToString(), tmpgo, count);
            }
        }
        // With preload true these calls only fill the pool under the same keys the runtime fetch
        // uses, and return null.
        Pool_GetTureGOWithScenceType(ScenceType.MuQiao, true, count);
        Pool_GetTureGOWithScenceType(ScenceType.ShiQiao, true, count);
        Pool_GetTureGOWithScenceType(ScenceType.ShiTai, true, count);

        Pool_GetSanGoWithScenceType(ScenceType.MuQiao, true, count);
        Pool_GetSanGoWithScenceType(ScenceType.ShiQiao, true, count);
        Pool_GetSanGoWithScenceType(ScenceType.ShiTai, true, count);
    }

    /// <summary>
    /// Places the first straight at x 0 and defaultY so that its near end sits at z 95/2. It starts
    /// distance measuring from that end, then builds the first junction heading forward.
    /// </summary>
    private void roadStart()
    {
        GameObject startroad = Pool_GetStraightGO();
        go_CurrentRoad = startroad;

        Straight s = startroad.GetComponent<Straight>();
        s.ResetAll();


        Vector3 pos = startroad.transform.position;
        pos.x = 0;
        pos.y = defaultY;
        // Example: StraightLength 30 gives centre z = (95+30)/2 = 62.5. The line below puts the
        // meter start at 62.5 - 15 = 47.5. Note that s.StraightLength / 2 is integer division.
        pos.z = (95 + s.StraightLength) / 2f;
        startroad.transform.position = pos;
        MeterStartPosition = pos;
        MeterStartPosition.z = MeterStartPosition.z - s.StraightLength / 2;
        MeterStartCalculate = true;
        // DoCreateTurn reads the heading from this field, so it must be set before the call.
        CreateTurnPlayerDir = Vector3.forward;
        DoCreateTurn(pos);
    }

    /// <summary>
    /// Builds the next junction only in the Normal or PrepareRun state. In other states the request
    /// is dropped, because CheckGameObjectExpired clears the pending flag either way.
    /// </summary>
    private void CreateTurn(Vector3 previousStraightPosition)
    {
        if (SystemControlIns.CurrentState != GameState.Normal && SystemControlIns.CurrentState != GameState.PrepareRun)
        {
            return;
        }
        DoCreateTurn(previousStraightPosition);
    }
    /// <summary>
    /// Picks the next turn kind, shifts go_NextTurn into go_CurrentTurn, and places the new
    /// junction past the current straight. It also possibly schedules a scene change and builds the
    /// straights beyond the junction. The scene type switches only after those straights exist, so
    /// the junction and the transition straight still belong to the old scene.
    /// </summary>
    private void DoCreateTurn(Vector3 previousStraightPosition)
    {
        Vector3 playerDir;
        playerDir = CreateTurnPlayerDir;
        RoadTurn nextTurn = RoadTurn.Left;
        // A beginner-sequence turn wins over both the usage pattern and random choice, and is
        // consumed here.
        if (BeginnerTurn != RoadTurn.None)
        {
            nextTurn = BeginnerTurn;
            BeginnerTurn = RoadTurn.None;
        }
        else if (StraightUsageBegin)
        {
            // The pattern length counts junctions. The pattern ends after StraightUsageCount of
            // them, with the last one still following the rule.
            StraightUsageCount--;
            if (StraightUsageCount <= 0)
            {
                StraightUsageBegin = false;
            }
            // Usage O picks left or right at random. Usage Z alternates, so it answers the
            // previous junction's turn with the opposite one.
            if (CurrentStraightUsage == StraightUsage.O)
            {
                int rdm = Random.Range(0, 2);
                if (rdm == 1)
                {
                    nextTurn = RoadTurn.Left;
                }
                else
                {
                    nextTurn = RoadTurn.Right;
                }
            }
            else if (CurrentStraightUsage == StraightUsage.Z)
            {
                if (CurrentRoadTurn == RoadTurn.Left)
                {
                    nextTurn = RoadTurn.Right;
                }
                else
                {
                    nextTurn = RoadTurn.Left;
                }
            }
        }
        else
        {
            // Random.Range with ints excludes the upper bound, giving 1–3. A repeat of the
            // previous value is bumped by one with wrap: previous 3 and roll 3 gives 4, which
            // wraps to 1.
            int rdm = Random.Range(1, 4);
            if (rdm != previouseTurn)
            {
                previouseTurn = rdm;
            }
            else
            {
                rdm = rdm + 1;
                if (rdm == 4)
                {
                    rdm = 1;
                }
                previouseTurn = rdm;
            }
            // The value 1–3 is cast straight to RoadTurn, so the enum's numeric values decide
            // which junction shapes the random branch yields.
            nextTurn = (RoadTurn)rdm;
        }

        CurrentRoadTurn = nextTurn;
        // The old next junction becomes the one being passed, so Event_ChangeDirection can expire
        // it on the following direction change.
        go_CurrentTurn = go_NextTurn;

        GameObject go_turn = null;
        if (nextTurn == RoadTurn.Left)
        {
            go_turn = GetLeftTurnGo(playerDir);
        }
        else if (nextTurn == RoadTurn.Right)
        {
            go_turn = GetRightTurnGo(playerDir);
        }
        else if (nextTurn == RoadTurn.TwoDirection)
        {
            go_turn = GetTwoDirectionGo(playerDir);
        }

        go_NextTurn = go_turn;
        // Clears any branch links a pooled junction kept from its previous use.
        RoadTurnNode cNode = go_NextTurn.GetComponent<RoadTurnNode>();
        cNode.LeftStraight = null;
        cNode.RightStraight = null;
        if (go_turn != null)
        {
            // Positioned relative to go_CurrentRoad, which the direction event has already
            // switched to the straight the player is entering.
            SetTurnPosition(go_turn, playerDir, previousStraightPosition);

            // The decision is skipped during a usage pattern, but the countdown below still
            // decrements, so the decision fires at the first junction after the pattern ends.
            if (!StraightUsageBegin && CurrentScenceChangeCount < 0)
            {

                NextScenceType = CurrentScence.GetNextScenceType();
                // MuQiao always leads back to ShiQiao, which matches GetScenceChangeGO having only
                // a MuQiao-to-ShiQiao transition.
                if (CurrentScenceType == ScenceType.MuQiao)
                {
                    NextScenceType = ScenceType.ShiQiao;
                }
                if (NextScenceType != CurrentScenceType)
                {
                    DoScenceChange = true;
                }
                else
                {
                    DoScenceChange = false;
                }
                // The multiplier uses the scene type in force before the switch below. Example:
                // ScenceChangeCount 2 while ShiQiao sets 6; after this call's decrement to 5, the
                // next decision happens on the seventh later junction.
                if (CurrentScenceType == ScenceType.ShiQiao)
                {
                    CurrentScenceChangeCount = ScenceChangeCount * 3;
                }
                else
                {
                    CurrentScenceChangeCount = ScenceChangeCount;
                }
            }

            // Pool_GetStraightGO reads DoScenceChange and NextScenceType here, so these straights
            // become the transition pieces.
            CreateStraightRoad(cNode, go_turn, playerDir);
            if (DoScenceChange)
            {
                CurrentScenceType = NextScenceType;
                DoScenceChange = false;
            }
        }
        // Runs even when go_turn is null, so the countdown tracks calls rather than built
        // junctions.
        CurrentScenceChangeCount--;
    }

    /// <summary>
    /// Only createTurn events change the road. Turning left queues the straight just left, the
    /// junction just passed and the unused right branch for freeing, then promotes the left branch.
    /// Turning right mirrors this. The next junction is built later from Update.
    /// </summary>
    private void Event_ChangeDirection(SlideDirction newDir, Vector3 pos, bool createTurn)
    {
        if (createTurn)
        {
            if (newDir == SlideDirction.Left)
            {
                go_ExpiredRoads.Add(go_CurrentRoad);
                if (go_CurrentTurn != null)
                {
                    go_ExpiredRoads.Add(go_CurrentTurn);
                }
                if (go_NextRightRoad != null)
                {
                    go_ExpiredRoads.Add(go_NextRightRoad);
                }


                // If the chosen branch is null, go_CurrentRoad becomes null and CreateTurnPosition
                // keeps its previous value.
                go_CurrentRoad = go_NexeLeftRoad;

                // The player's world forward after turning becomes the heading used to orient the
                // next junction.
                CreateTurnPlayerDir = PlayerTransform.TransformDirection(Vector3.forward);

                if (go_NexeLeftRoad != null)
                {
                    CreateTurnPosition = go_NexeLeftRoad.transform.position;
                }
                CreateTurnInMainThread = true;
            }
            else if (newDir == SlideDirction.Right)
            {
                go_ExpiredRoads.Add(go_CurrentRoad);
                if (go_CurrentTurn != null)
                {
                    go_ExpiredRoads.Add(go_CurrentTurn);
                }
                if (go_NexeLeftRoad != null)
                {
                    go_ExpiredRoads.Add(go_NexeLeftRoad);
                }
                go_CurrentRoad = go_NextRightRoad;
                CreateTurnPlayerDir = PlayerTransform.TransformDirection(Vector3.forward);
                if (go_NextRightRoad != null)
                {
                    CreateTurnPosition = go_NextRightRoad.transform.position;
                }
                CreateTurnInMainThread = true;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Distance is updated before the activation check so the comparison uses this frame's
        // total. While the game is not activated, the form is requested on every frame past the
        // threshold.
        CalculateRunMeters();
        if (!IsGameActivated)
        {
            if (MeterCurrentRun >= AppConfigs.ActivateGameDistance)
            {
                SystemControlIns.ShowGameActivedForm();
            }
        }
        // Builds any pending junction first; expired pieces are freed only on frames with no
        // junction to build.
        CheckGameObjectExpired();
    }

    /// <summary>
    /// Both next-branch fields are cleared first, so a junction whose tag is neither SAN nor WANDAO
    /// leaves the player with no straight ahead.
    /// </summary>
    private void CreateStraightRoad(RoadTurnNode node, GameObject go_turn, Vector3 playerDir)
    {
        go_NexeLeftRoad = null;
        go_NextRightRoad = null;
        if (go_turn.tag == "SAN")
        {
            createStraigtRoad_SAN(go_turn);
        }
        else if (go_turn.tag == "WANDAO")
        {
            createStraightRoad_WANDAO(go_turn, playerDir);
        }
    }

    /// <summary>
    /// Builds both branches of a fork. One randomly chosen side may get the config's T1 straight;
    /// if the config has none for this scene, that side gets a normal straight.
    /// </summary>
    private void createStraigtRoad_SAN(GameObject go_turn)
    {
        Vector3 eulerangle = go_turn.transform.eulerAngles;
        Vector3 pos = go_turn.transform.position;
        // Junction rotations are multiples of 90, so rounding turns tiny float error such as
        // 179.99 into 180 before the comparisons.
        int y = Mathf.RoundToInt(eulerangle.y);
        int width = CurrentTurnWidth;

        // Integer range excludes 3, so rdm is 1 or 2, and exactly one side is offered the T1
        // piece.
        int rdm = Random.Range(1, 3);

        // At 0 or 180 the player travels along z, so the branches extend along +x (rotated 90) and
        // -x (rotated 270). Facing +z, left is -x; facing -z, left is +x.
        if (y == 0 || y == 180)
        {
            GameObject go1 = null;
            if (rdm == 1)
            {
                go1 = GetSanT1();
            }
            if (go1 == null)
            {
                go1 = Pool_GetStraightGO();
            }
            Straight s = go1.GetComponent<Straight>();
            int w1widht = s.StraightLength;

            // Both operands are ints, so the offset truncates. Length 31 and width 10 give
            // (31+10)/2 = 20, not 20.5.
            pos.x = go_turn.transform.position.x + (w1widht + width) / 2;
            go1.transform.position = pos;
            eulerangle = go1.transform.eulerAngles;
            eulerangle.y = 90;
            go1.transform.eulerAngles = eulerangle;

            GameObject go2 = null;
            if (rdm == 2)
            {
                go2 = GetSanT1();
            }
            if (go2 == null)
            {
                go2 = Pool_GetStraightGO();
            }
            s = go2.GetComponent<Straight>();
            int w2widht = s.StraightLength;

            pos.x = go_turn.transform.position.x - (w2widht + width) / 2;
            go2.transform.position = pos;
            eulerangle = go2.transform.eulerAngles;
            eulerangle.y = 270;
            go2.transform.eulerAngles = eulerangle;

            if (y == 0)
            {
                go_NexeLeftRoad = go2;
                go_NextRightRoad = go1;
            }
            else
            {
                go_NexeLeftRoad = go1;
                go_NextRightRoad = go2;
            }
        }
        else
        {
            // At 90 or 270 the player travels along x, so the branches extend along +z (rotated 0)
            // and -z (rotated 180). Facing +x, left is +z; facing -x, left is -z.
            GameObject go1 = null;
            if (rdm == 1)
            {
                go1 = GetSanT1();
            }
            if (go1 == null)
            {
                go1 = Pool_GetStraightGO();
            }
            Straight s = go1.GetComponent<Straight>();
            int l1widht = s.StraightLength;

            pos.z = go_turn.transform.position.z + (l1widht + width) / 2;
            go1.transform.position = pos;
            eulerangle = go1.transform.eulerAngles;
            eulerangle.y = 0;
            go1.transform.eulerAngles = eulerangle;

            GameObject go2 = null;
            if (rdm == 2)
            {
                go2 = GetSanT1();
            }
            if (go2 == null)
            {
                go2 = Pool_GetStraightGO();
            }
            s = go2.GetComponent<Straight>();
            int l2widht = s.StraightLength;

            pos.z = go_turn.transform.position.z - (l2widht + width) / 2;
            go2.transform.position = pos;
            eulerangle = go2.transform.eulerAngles;
            eulerangle.y = 180;
            go2.transform.eulerAngles = eulerangle;
            if (y == 90)
            {
                go_NexeLeftRoad = go1;
                go_NextRightRoad = go2;
            }
            else
            {
                go_NexeLeftRoad = go2;
                go_NextRightRoad = go1;
            }
        }
    }

    /// <summary>
    /// 在第一个岔路口产生对于难的路
    /// </summary>
    private GameObject GetSanT1()
    {
        // Selects the current scene's T1 prefab. The piece comes from RoadUnitConfig directly, so
        // unlike Pool_GetStraightGO it is not activated, reset, tracked or snapped to defaultY
        // here.
        GameObject go = null;
        if (CurrentScenceType == ScenceType.MuQiao)
        {
            go = CurrentScence.MuQiao_T1;
        }
        else if (CurrentScenceType == ScenceType.ShiTai)
        {
            go = CurrentScence.ShiTai_T1;
        }
        else if (CurrentScenceType == ScenceType.ShiQiao)
        {
            go = CurrentScence.ShiQiao_T1;
        }

        RoadUnitConfig config = GetConfig();
        if (go != null)
        {
            return config.GetRoad(go, false);
        }
        return null;
    }

    private void SetPreviousRoad()
    {
    }
    /// <summary>
    /// Builds the single straight after a turn piece. Each rotation of the turn prefab serves two
    /// headings: one where it turns right and one where it turns left. The straight is placed on
    /// the exit side for the heading passed in, and the usage-pattern check below may start a
    /// forced run.
    /// </summary>
    private void createStraightRoad_WANDAO(GameObject go_turn, Vector3 playerDir)//沿着赛道运行
    {
        Vector3 eulerangle = go_turn.transform.eulerAngles;
        Vector3 pos = go_turn.transform.position;


        pos.y = defaultY;

        // The modulo maps a rounded 360 back to 0 so the four cases cover every axis-aligned
        // rotation.
        int y = Mathf.RoundToInt(eulerangle.y) % 360;
        GameObject go = null;

        int width = CurrentTurnWidth;
        // Unity's Vector3 == compares within a tiny tolerance, so only an axis-aligned heading
        // matches. A heading that matches neither case for this rotation leaves go null.
        if (y == 0)
        {
            if (playerDir == Vector3.forward)
            {
                go = Pool_GetStraightGO();

                Straight s = go.GetComponent<Straight>();
                int w1widht = s.StraightLength;

                pos.x = go_turn.transform.position.x + (w1widht + width) / 2;
                go.transform.position = pos;
                eulerangle = go.transform.eulerAngles;
                eulerangle.y = 90;
                go.transform.eulerAngles = eulerangle;
            }
            else if (playerDir == Vector3.left)
            {
                go = Pool_GetStraightGO();
                Straight s = go.GetComponent<Straight>();
                int w1widht = s.StraightLength;

                pos.z = go_turn.transform.position.z - (w1widht + width) / 2;
                go.transform.position = pos;
                eulerangle = go.transform.eulerAngles;
                eulerangle.y = 180;
                go.transform.eulerAngles = eulerangle;
            }
        }
        else if (y == 90)
        {
            if (playerDir == Vector3.forward)
            {
                go = Pool_GetStraightGO();
                Straight s = go.GetComponent<Straight>();
                int w1widht = s.StraightLength;

                pos.x = go_turn.transform.position.x - (w1widht + width) / 2;
                go.transform.position = pos;
                eulerangle = go.transform.eulerAngles;
                eulerangle.y = 270;
                go.transform.eulerAngles = eulerangle;
            }
            else if (playerDir == Vector3.right)
            {
                go = Pool_GetStraightGO();
                Straight s = go.GetComponent<Straight>();
                int w1widht = s.StraightLength;

                pos.z = go_turn.transform.position.z - (w1widht + width) / 2;
                go.transform.position = pos;
                eulerangle = go.transform.eulerAngles;
                eulerangle.y = 180;
                go.transform.eulerAngles = eulerangle;
            }
        }
        else if (y == 180)
        {
            if (playerDir == Vector3.back)
            {
                go = Pool_GetStraightGO();
                Straight s = go.GetComponent<Straight>();
                int w1widht = s.StraightLength;

                pos.x = go_turn.transform.position.x - (w1widht + width) / 2;
                go.transform.position = pos;
                eulerangle = go.transform.eulerAngles;
                eulerangle.y = 270;
                go.transform.eulerAngles = eulerangle;
            }
            else if (playerDir == Vector3.right)
            {
                go = Pool_GetStraightGO();
                Straight s = go.GetComponent<Straight>();
                int w1widht = s.StraightLength;

                pos.z = go_turn.transform.position.z + (w1widht + width) / 2;
                go.transform.position = pos;
                eulerangle = go.transform.eulerAngles;
                eulerangle.y = 0;
                go.transform.eulerAngles = eulerangle;
            }
        }
        else if (y == 270)
        {
            if (playerDir == Vector3.back)
            {
                go = Pool_GetStraightGO();

                Straight s = go.GetComponent<Straight>();
                int w1widht = s.StraightLength;

                pos.x = go_turn.transform.position.x + (w1widht + width) / 2;
                go.transform.position = pos;
                eulerangle = go.transform.eulerAngles;
                eulerangle.y = 90;
                go.transform.eulerAngles = eulerangle;
            }
            else if (playerDir == Vector3.left)
            {
                go = Pool_GetStraightGO();
                Straight s = go.GetComponent<Straight>();
                int w1widht = s.StraightLength;

                pos.z = go_turn.transform.position.z + (w1widht + width) / 2;
                go.transform.position = pos;
                eulerangle = go.transform.eulerAngles;
                eulerangle.y = 0;
                go.transform.eulerAngles = eulerangle;
            }
        }

        // Only the side matching the chosen turn is set; the other stays null.
        if (CurrentRoadTurn == RoadTurn.Left)
        {
            go_NexeLeftRoad = go;
            go_NextRightRoad = null;
        }
        else if (CurrentRoadTurn == RoadTurn.Right)
        {
            go_NexeLeftRoad = null;
            go_NextRightRoad = go;
        }

        // A straight whose prefab carries a Usage starts a pattern. Pool_GetStraightGO has just
        // stored that prefab in StraightUsagePrefab, so the pattern repeats the same straight.
        if (!StraightUsageBegin && !startRoad)
        {
            Straight gos = go.GetComponent<Straight>();
            if (gos.Usage != StraightUsage.None)
            {
                StraightUsageBegin = true;
                // Integer range excludes 4, giving a run of 1 to 3 junctions.
                StraightUsageCount = Random.Range(1, 4);
                CurrentStraightUsage = gos.Usage;
            }
        }
    }

    /// <summary>
    /// Places a junction centre half a straight plus half a junction width ahead of the previous
    /// straight's centre, along the player's heading. previousStraightPosition must be the centre
    /// of go_CurrentRoad, since its length is used.
    /// </summary>
    private void SetTurnPosition(GameObject go, Vector3 playerDir, Vector3 previousStraightPosition)
    {
        // The playerDir parameter is overwritten by the player's live forward direction, so
        // placement follows the actual transform rather than CreateTurnPlayerDir.
        playerDir = PlayerTransform.TransformDirection(Vector3.forward);
        Vector3 pos = previousStraightPosition;

        pos.y = defaultY;

        Straight s = go_CurrentRoad.GetComponent<Straight>();
        int sl = s.StraightLength;
        int width = CurrentTurnWidth;

        if (playerDir == Vector3.forward)
        {
            // Example: centre z 50, length 30 and width 10 give z = 50 + 40/2 = 70.
            pos.z = pos.z + (sl + width) / 2;
        }
        else if (playerDir == Vector3.back)
        {
            pos.z = pos.z - (sl + width) / 2;
        }
        else if (playerDir == Vector3.left)
        {
            pos.x = pos.x - (sl + width) / 2;
        }
        else if (playerDir == Vector3.right)
        {
            pos.x = pos.x + (sl + width) / 2;
        }
        go.transform.position = pos;
    }

    /// <summary>
    /// Rotates a pooled fork so its stem faces the heading: forward 0, back 180, left 270, right
    /// 90.
    /// </summary>
    private GameObject GetTwoDirectionGo(Vector3 direction)
    {
        GameObject go = Pool_GetSanGo();
        Vector3 v = Vector3.zero;
        if (direction == Vector3.forward)
        {
        }
        else if (direction == Vector3.back)
        {
            v.y = 180;
        }
        else if (direction == Vector3.left)
        {
            v.y = 270;
        }
        else if (direction == Vector3.right)
        {
            v.y = 90;
        }
        go.transform.eulerAngles = v;
        return go;
    }

    /// <summary>
    /// Uses the same right-turn prefab as GetRightTurnGo, rotated a further 90 degrees so it opens
    /// to the left of the heading.
    /// </summary>
    private GameObject GetLeftTurnGo(Vector3 direction)
    {
        GameObject go = Pool_GetTurnGO();
        Vector3 v = Vector3.zero;
        if (direction == Vector3.forward)
        {
            v.y = 90;
        }
        else if (direction == Vector3.back)
        {
            v.y = 270;
        }
        else if (direction == Vector3.left)
        {
            v.y = 0;
        }
        else if (direction == Vector3.right)
        {
            v.y = 180;
        }
        go.transform.eulerAngles = v;
        return go;
    }

    /// <summary>
    /// Right turns use the prefab's own orientation when heading forward; each other heading adds
    /// its yaw.
    /// </summary>
    private GameObject GetRightTurnGo(Vector3 direction)
    {
        GameObject go = Pool_GetTurnGO();
        Vector3 v = Vector3.zero;
        if (direction == Vector3.forward)
        {
        }
        else if (direction == Vector3.back)
        {
            v.y = 180;
        }
        else if (direction == Vector3.left)
        {
            v.y = 270;
        }
        else if (direction == Vector3.right)
        {
            v.y = 90;
        }
        go.transform.eulerAngles = v;
        return go;
    }

    /// <summary>
    /// Returns the next straight. The beginner sequence comes first; otherwise the pattern prefab
    /// is repeated during a usage run, or a random straight of the current scene is chosen, or a
    /// transition piece when a scene change is pending. The pattern wins over a pending change.
    /// </summary>
    private GameObject Pool_GetStraightGO()
    {
        GameObject go = null;

        // A beginner straight also sets BeginnerTurn, which overrides the next junction's turn. It
        // is returned without activation, tracking or y snapping.
        if (IsBeginner)
        {
            GameObject go2 = BeginnerCtrl.GetCurrentStraight();
            if (go2 != null)
            {
                BeginnerTurn = BeginnerCtrl.GetCurrentRoadTurn();
                RoadUnitConfig config = GetConfig();
                go = config.GetRoad(go2, false);
                Straight straight = go.GetComponent<Straight>();
                straight.ResetAll();
                return go;
            }
            // When the tutorial runs out of straights, beginner mode ends until the next
            // LoadBeginnerData.
            IsBeginner = false;
        }
        if (!DoScenceChange || StraightUsageBegin)
        {
            GameObject prefab = null;
            if (StraightUsageBegin)
            {
                prefab = StraightUsagePrefab;
            }
            else
            {
                if (CurrentScenceType == ScenceType.ShiQiao)
                {
                    go_StraightRoads = CurrentScence.ShiQiaoRoads;
                }
                else if (CurrentScenceType == ScenceType.MuQiao)
                {
                    go_StraightRoads = CurrentScence.MuQiaoRoads;
                }
                else if (CurrentScenceType == ScenceType.ShiTai)
                {
                    go_StraightRoads = CurrentScence.ShiTaiRoads;
                }

                go_StraightRoads_Count = go_StraightRoads.Length;
                int index = GetRandomStraight(go_StraightRoads_Count);
                prefab = go_StraightRoads[index];
                // Remembered so that a usage pattern starting on this straight keeps repeating it.
                StraightUsagePrefab = prefab;
            }
            RoadUnitConfig config = GetConfig();
            go = config.GetRoad(prefab, false);
        }
        else
        {
            // Transition piece from the current scene to the pending one. A same-type pair yields
            // no prefab.
            GameObject prefab = GetScenceChangeGO(CurrentScence, CurrentScenceType, NextScenceType);
            RoadUnitConfig config = GetConfig();
            go = config.GetRoad(prefab, false);
        }
        // Every straight from the pattern, random or transition paths is activated, reset, tracked
        // in ActiveGameObjects and snapped to defaultY.
        go.SetActive(true);
        Straight s = go.GetComponent<Straight>();
        s.ResetAll();
        ActiveGameObjects.Add(go);
        SetGameObjectY(go);
        return go;
    }
    /// <summary>
    /// Every picked index is appended here.
    /// </summary>
    List<int> UsedStraights = new List<int>();
    /// <summary>
    /// Uniform index in [0, length), because the int Random.Range excludes its upper bound. Length
    /// must be positive.
    /// </summary>
    int GetRandomStraight(int length)
    {
        int index = 0;
        index = Random.Range(0, length);
        UsedStraights.Add(index);
        return index;
    }
    /// <summary>
    /// Linear search, true if intager occurs anywhere in list.
    /// </summary>
    bool intExist(List<int> list, int intager)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (intager == list[i])
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Picks a random transition straight for a scene pair. It returns null for pairs with no
    /// array, such as a same-type pair. The array for any requested pair must be non-empty.
    /// </summary>
    private GameObject GetScenceChangeGO(ScenceCfg cfg, ScenceType currentScencetype, ScenceType nextScencetype)
    {
        GameObject go = null;
        if (currentScencetype == ScenceType.ShiQiao)
        {
            if (nextScencetype == ScenceType.MuQiao)
            {
                int length = cfg.Transition_ShiQiaoToMuQiao.Length;
                int index = Random.Range(0, length);
                go = cfg.Transition_ShiQiaoToMuQiao[index];
            }
            else if (nextScencetype == ScenceType.ShiTai)
            {
                int length = cfg.Transition_ShiQiaoToShiTai.Length;
                int index = Random.Range(0, length);
                go = cfg.Transition_ShiQiaoToShiTai[index];
            }
        }
        else if (currentScencetype == ScenceType.ShiTai)
        {
            if (nextScencetype == ScenceType.ShiQiao)
            {
                int length = cfg.Transition_ShiTaiToShiQiao.Length;
                int index = Random.Range(0, length);
                go = cfg.Transition_ShiTaiToShiQiao[index];
            }
            else if (nextScencetype == ScenceType.MuQiao)
            {
                int length = cfg.Transition_ShiTaiToMuQiao.Length;
                int index = Random.Range(0, length);
                go = cfg.Transition_ShiTaiToMuQiao[index];
            }
        }
        else if (currentScencetype == ScenceType.MuQiao)
        {
            // From MuQiao the next type is ignored; only the MuQiao-to-ShiQiao set exists.
            int length = cfg.Transition_MuQiaoToShiQiao.Length;
            int index = Random.Range(0, length);
            go = cfg.Transition_MuQiaoToShiQiao[index];
        }

        return go;
    }



    /// <summary>
    /// Turn piece for the current scene type, fetched without preloading.
    /// </summary>
    private GameObject Pool_GetTurnGO()
    {
        return Pool_GetTureGOWithScenceType(CurrentScenceType, false, 0);
    }

    /// <summary>
    /// Both left and right turns use the scene's right-direction prefab, pooled under "TurnRoad"
    /// plus the scene type. Preload mode only fills the pool and returns null.
    /// </summary>
    private GameObject Pool_GetTureGOWithScenceType(ScenceType scencetype, bool preload, int preloadCount)
    {
        GameObject prefab = null;

        if (scencetype == ScenceType.ShiQiao)
        {
            prefab = go_RightDirction_ShiQiao;
        }
        else if (scencetype == ScenceType.MuQiao)
        {
            prefab = go_RightDirction_MuQiao;
        }
        else if (scencetype == ScenceType.ShiTai)
        {
            prefab = go_RightDirction_ShiTai;
        }

        if (preload)
        {
            go_Pool.PreLoadObject("TurnRoad" + scencetype.ToString(), prefab, preloadCount);
            return null;
        }


        // The piece comes out at the origin with zero rotation; callers set rotation and
        // SetTurnPosition sets the position.
        GameObject go = go_Pool.GetGameObject("TurnRoad" + scencetype.ToString(), prefab, Vector3.zero, Vector3.zero);
        ActiveGameObjects.Add(go);
        SetGameObjectY(go);
        return go;
    }

    private GameObject Pool_GetSanGo()
    {
        return Pool_GetSanGoWithScenceType(CurrentScenceType, false, 0);
    }

    /// <summary>
    /// Same scheme as the turn getter, but uses the double-direction fork prefab under the key
    /// "SanRoad" plus the scene type.
    /// </summary>
    private GameObject Pool_GetSanGoWithScenceType(ScenceType scencetype, bool preload, int preloadCount)
    {
        GameObject prefab = null;

        if (scencetype == ScenceType.ShiQiao)
        {
            prefab = go_DoubleDirection_ShiQiao;
        }
        else if (scencetype == ScenceType.MuQiao)
        {
            prefab = go_DoubleDirection_MuQiao;
        }
        else if (scencetype == ScenceType.ShiTai)
        {
            prefab = go_DoubleDirection_ShiTai;
        }
        if (preload)
        {
            go_Pool.PreLoadObject("SanRoad" + scencetype.ToString(), prefab, preloadCount);
            return null;
        }

        GameObject go = go_Pool.GetGameObject("SanRoad" + scencetype.ToString(), prefab, Vector3.zero, Vector3.zero);
        ActiveGameObjects.Add(go);
        SetGameObjectY(go);
        return go;
    }


    /// <summary>
    /// Keeps x and z and forces y to defaultY.
    /// </summary>
    private void SetGameObjectY(GameObject go)
    {
        go.transform.position = new Vector3(go.transform.position.x, defaultY, go.transform.position.z);
    }

    private void CheckGameObjectExpired()
    {
        if (CreateTurnInMainThread)
        {
            CreateTurn(CreateTurnPosition);
            CreateTurnInMainThread = false;
        }
        else if (CleanExpired)
        {
            FreeInVisibleStraight();
        }
    }

    /// <summary>
    /// Frees the oldest expired piece once the countdown drops below zero. SAN and WANDAO junctions
    /// go back to the Pool, and other pieces are unloaded through their Straight component. It
    /// returns true whenever the queue is non-empty, even on frames that free nothing.
    /// </summary>
    private bool FreeInVisibleStraight()
    {
        if (go_ExpiredRoads.Count > 0)
        {
            GameObject go = go_ExpiredRoads[0];
            // smoothDeltaTime keeps a single slow frame from releasing pieces earlier than the
            // interval would.
            CleanExpriredGOCurrentTime -= Time.smoothDeltaTime;
            if (CleanExpriredGOCurrentTime < 0)
            {
                if (go.tag == "SAN" || go.tag == "WANDAO")
                {
                    go_Pool.FreeGameObject(go);
                }
                else
                {
                    Straight s = go.GetComponent<Straight>();
                    s.UnloadRoad();
                }
                // The head is removed only after it is freed, and the timer restarts, so at most
                // one piece goes per 0.2 seconds.
                go_ExpiredRoads.RemoveAt(0);
                CleanExpriredGOCurrentTime = CleanExpriredGOInterval;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Accumulates distance only in the Normal state. The sample point is not refreshed in other
    /// states, so the first Normal frame afterwards adds any movement made meanwhile.
    /// </summary>
    private void CalculateRunMeters()
    {

        if (SystemControlIns.CurrentState == GameState.Normal && MeterStartCalculate)
        {
            // Summing per-frame steps measures the path walked, including turns.
            MeterCurrentRun += Vector3.Distance(MeterStartPosition, PlayerTransform.position);
            MeterStartPosition = PlayerTransform.position;
            SystemControlIns.CheckMaxRecord((int)MeterCurrentRun);
            // Advances at most one difficulty per frame and stops at the last config. Example:
            // thresholds [0, 500, 1500] move to config 1 past 500 and to config 2 past 1500.
            if (ScenceDiffcultyCurrentIndex < ScenceMaxIndex)
            {
                if (MeterCurrentRun > ScenceDiffcultyMeters[ScenceDiffcultyCurrentIndex + 1])
                {
                    ScenceDiffcultyCurrentIndex++;
                    CurrentScence = ScenceDiffcultyCfgs[ScenceDiffcultyCurrentIndex];
                }
            }
        }
    }

    /// <summary>
    /// Whole meters, with the fraction truncated.
    /// </summary>
    public int GetCurrentMetersRun()
    {
        return (int)MeterCurrentRun;
    }

    /// <summary>
    /// 获取复活的时候应该移动到的位置
    /// 如果只剩下一个的时候，返回这个
    /// 位置都是通过全局坐标获取的
    /// </summary>
    public GameObject GetRevivePosition()
    {
        // Chooses a revive point on the current straight. A single point is returned as is.
        // Otherwise the straight's own list is sorted by distance to the player, and whichever of
        // the two nearest faces the player's heading is preferred, falling back to the nearest.
        // The list must be non-empty.
        Straight s = go_CurrentRoad.GetComponent<Straight>();
        if (s.PlayerRevivePosition.Count == 1)
        {
            return s.PlayerRevivePosition[0];
        }
        else
        {
            var possgo = s.PlayerRevivePosition;
            CompareDisGo compare = new CompareDisGo();
            compare.Go_Player = PlayerControl.gameObject;
            // The sort reorders the Straight's PlayerRevivePosition list itself.
            possgo.Sort(compare);

            GameObject go1 = possgo[0];
            GameObject go2 = possgo[1];

            // The exact Vector3 == comparison within Unity's tolerance only matches axis-aligned
            // facings.
            Vector3 playerDir = PlayerControl.transform.TransformDirection(Vector3.forward);
            Vector3 dir1 = go1.transform.TransformDirection(Vector3.forward);
            if (playerDir == dir1)
            {
                return go1;
            }

            Vector3 dir2 = go2.transform.TransformDirection(Vector3.forward);
            if (playerDir == dir2)
            {
                return go2;
            }

            return go1;
        }
    }

    /// <summary>
    /// Lazily looks up and caches the RoadUnitConfig on this same GameObject.
    /// </summary>
    private RoadUnitConfig GetConfig()
    {
        if (Config == null)
        {
            Config = GetComponent<RoadUnitConfig>();
        }
        return Config;
    }

    /// <summary>
    /// Orders GameObjects by ascending distance to Go_Player, which must be set before sorting.
    /// </summary>
    private class CompareDisGo : IComparer<GameObject>
    {
        public GameObject Go_Player;

        /// <summary>
        /// Returns a plain sign rather than a difference so float distances map to the comparer's
        /// -1, 0 or 1 contract.
        /// </summary>
        public int Compare(GameObject go1, GameObject go2)
        {
            float dis1 = Vector3.Distance(go1.transform.position, Go_Player.transform.position);
            float dis2 = Vector3.Distance(go2.transform.position, Go_Player.transform.position);
            if (dis1 > dis2)
                return 1;
            if (dis1 < dis2)
                return -1;
            return 0;

        }

    }
}
