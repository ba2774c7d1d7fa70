/*
 * Runs a single-scene game loop as a state machine: Start hides the overlay screens and either
 * shows the main menu or starts a run at once, depending on the static InitState. Update then
 * switches on CurrentState every frame, with CurrentTaskIndex as a sub-step counter and RemainTime
 * and CurrentRemainTime as timers shared by the countdown and the revive, buy and store prompts.
 * SetCurrentState is the main transition: a positive waiting time detours through the Waiting
 * countdown before NextState takes over. The public button handlers change state, toggle UI
 * objects, update DataManager counters and report events through PrineRix and AndroidPlugin.
 * Payments go out through MoneyPay, and the matching Success methods apply the reward.
 */
using System;
using UnityEngine;
//ver 160
public class SystemControl : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static SystemControl Instance;
    /// <summary>
    /// The countdown digit objects: entry 0 shows 1, entry 1 shows 2 and entry 2 shows 3, so the
    /// array needs at least three entries.
    /// </summary>
    public GameObject[] DaoShu;  
    /// <summary>
    /// Raised with true by ActiveGameSucess, and only when something has subscribed.
    /// </summary>
    public event delegate_GameActived event_GameActived;
    public WaterManager WaterMgrIns;
    /// <summary>
    /// Static, so it keeps its value for any later instance of this class. LoadMainMenu sets it to
    /// Menu and LoadNewGame sets it to PrepareRun; Start reads it to choose between the menu and an
    /// immediate run.
    /// </summary>
    private static GameState InitState = GameState.Menu;

    /// <summary>
    /// Timer for the current countdown step: one second per digit in Waiting, and ten seconds for
    /// the revive prompt in the query states.
    /// </summary>
    private float CurrentRemainTime;

    public GameState CurrentState;
    /// <summary>
    /// The state the Waiting countdown switches to when it reaches zero; set together with Waiting
    /// by SetCurrentState.
    /// </summary>
    private GameState NextState;
    /// <summary>
    /// The state saved by PauseGame, so ReturnGame can go back to Normal or PrepareRun.
    /// </summary>
    private GameState PreState;

    //For Test.
    public SmartCamera NormalCamera;//主摄像机
    public GameObject GameObjectGoldAnim;
    public Statistics3d Statics3dIns;

    public Transform Trans_Player;
    private Player Cls_Player;
    public GameObject GO_AimFollowPlayer;
    private AimFollowPlayer Cls_AimFollowPlayer;

    //Music Management
    public MusicManager MusicManagerIns;


    //UI Management.
    public GameObject MainUI;//主菜单界面1
    public GameObject ActiveGameForm;//激活游戏界面   
    public GameObject GameUI;//游戏界面        
    public GameObject HelpUI;//帮助界面
    public GameObject TaskUI;//任务\成就界面
    public GameObject TaskContainer;//任务容器
    public GameObject AchievementContainer;//成就容器
    public GameObject ChallengeUI;//挑战界面
    public GameObject ChallengeGameOverUI;//挑战失败页面
    public GameObject PostFrame;//发挑战信息页面
    public GameObject GamePauseUI;//暂停界面
    public GameObject GameFailUI;//游戏失败界面
    public GameObject GameLevelUI;//初级奖励界面
    public GameObject GiftUI;//新手礼包
    public GameObject StoreUI;//商店界面
    public UILabel StoreGold;//商店界面Gold数       
    public GameObject QueryReviveUI;//复活询问界面
    public GameObject GoldAnim;//金币动画Pool
    public GameObject LostHPAnim;//扣血动画
    public GameObject RewardLightAnim;//奖励光效

    public GameObject ChallengePieceAnim;//通关动画

    public GameObject CiTieEffectAnim;//吸铁效果

    //Changeable Tarrain
    public MapUpdate MapManager;
    /// <summary>
    /// False from Start until StartCalculate sets it to true.
    /// </summary>
    public bool BeginCalculateMeter = false;



    //android 客户端插件
    public AndroidPlugins AndroidPlugin;

    /// <summary>
    /// Sub-step within the current state. SetCurrentState resets it to 0 on every real change.
    /// Update uses 0 to 3, and 999 matches no branch, so a query state set to 999 does nothing
    /// until an outside call changes the state.
    /// </summary>
    private int CurrentTaskIndex = 0;

    private float ShakeTime = 0;

    private PlayerControl pc;
    private CharacterController cc;

    public GameObject BaoXiang;
    public GameObject CiTie;

    public Material CoinMaterial_Yellow;
    public Material CoinMaterial_Blue;
    public Material CoinMaterial_Red;

    public GameObject CatcherLeft;
    public GameObject CatcherRight;

    public GameObject StartScence;
    public GameObject QueryBuyDragUI;
    public GameObject MoneyTipForm;
    public GameObject MoneyTipForm_DirectBuy;
    public GameObject GameTip_NewGamerEnd;
    public GameObject GameTip_NewRecord;
    public GameObject GameTip_DoGood;
    public ParticleSystem GameTipAnim;
    public float TimeScale = 1f;

    private int DragCount;
    /// <summary>
    /// The direction given to SetBeginnerGesture, returned by GetBeginnerSlide.
    /// </summary>
    private SlideDirction beginnerSlideDir;
    /// <summary>
    /// Cooldown in seconds, decremented every frame in Update; SetBeginnerGesture is ignored while
    /// it is above zero.
    /// </summary>
    private float beginnerGestureTimeGap;
    /// <summary>
    /// Once true, CheckMaxRecord shows no further new-record tip. It starts each run as
    /// DataManager.IsBeginner, so beginner runs never show the tip.
    /// </summary>
    private bool isNewRecord;
    private GameObject timeNumber;
    public UILabel ReviveCountDownNum;
    /// <summary>
    /// Whole seconds shown on the revive countdown; starts at 10 and falls by one each time the
    /// floor of CurrentRemainTime moves.
    /// </summary>
    private int timecount;
    public GameObject GameObjectQueryGotoStore;
    public GameObject waitingLight;
    /// <summary>
    /// Light tint, player position and ground height held across frames by the Waiting countdown.
    /// </summary>
    private Color color;
    private Vector3 position;
    private float y;
    /// <summary>
    /// Revives used in the current run: reset in BeginRun and incremented in ReviveSuccess.
    /// </summary>
    private int eatDrugCount;
    public GameObject RedWarnning;
    /// <summary>
    /// Whole-second Time.time at the last pause; the session length reported at pause or quit is
    /// measured from it.
    /// </summary>
    private int lastTime;
    /// <summary>
    /// Makes ShowGameActivedForm act only once per run; reset by LoadMainMenu and LoadNewGame.
    /// </summary>
    private bool activeFormShowed;
    /// <summary>
    /// Shared timer: whole digits 3, 2, 1, 0 during Waiting, and the delay before each stage of the
    /// query prompts.
    /// </summary>
    private float RemainTime = 3f;
    private float beginnerGestureTimeGapConst = 0.5f;
    /// <summary>
    /// Step used by GetCurrentMeterDistanceForStatics when rounding distances up.
    /// </summary>
    private int mul = 500;

    public void PreLoadGameObjects()
    {
    }

    //entry function
    void Start()
    {
        // Read before Instance is set; it only feeds the log line.
        bool ac = DataManager.IsActived;
        Debug.Log("Game Activated" + ac);
        Instance = this;
        BeginCalculateMeter = false;
        PreLoadGameObjects();                
        WaterMgrIns.DisableUV();
        // Cached for the PrepareRun branch of Update, which reads them every frame.
        pc = Trans_Player.GetComponent<PlayerControl>();
        cc = Trans_Player.GetComponent<CharacterController>();

        // Every overlay starts hidden, whichever InitState branch runs next.
        HideUI(QueryBuyDragUI);
        HideUI(GameFailUI);
        HideUI(QueryReviveUI);
        HideUI(MoneyTipForm_DirectBuy);
        HideUI(ActiveGameForm);
        HideUI(MoneyTipForm);
        HideUI(GameTip_NewRecord);
        HideUI(GameTip_NewGamerEnd);
        HideUI(GameTip_DoGood);
        HideUI(GameLevelUI);
        HideUI(GiftUI);
        HideUI(ChallengeGameOverUI);

        CurrentState = InitState;
        // InitState is Menu on first entry; it is PrepareRun only if LoadNewGame set it, and then
        // the run starts at once through BeginRun.
        if (GameState.Menu == CurrentState)
        {
            ShowUI(MainUI);
            HideUI(GameUI);            
            HideUI(GamePauseUI);
            HideUI(GameFailUI);
            HideUI(StoreUI);
            HideUI(HelpUI);
            HideUI(GameObjectQueryGotoStore);
            HideUI(TaskUI);
            HideUI(ChallengeGameOverUI);
        }
        else if (GameState.PrepareRun == CurrentState)
        {
            ShowUI(GameUI);
            HideUI(MainUI);            
            HideUI(GamePauseUI);
            HideUI(GameFailUI);
            HideUI(StoreUI);
            HideUI(HelpUI);
            HideUI(GameObjectQueryGotoStore);
            HideUI(TaskUI);
            HideUI(ChallengeGameOverUI);
            BeginRun();
        }

        if (DataManager.IsFirstLaunch)
        {
        }
        
        Player cls_player = GetClsPlayer();
        // Removing the handler before adding it keeps a single subscription, even if Start runs
        // again on the same Player. Removing a delegate that is not subscribed has no effect.
        cls_player.Event_FallDown -= new delegate_FallDown(EventPlayerFallDown);
        cls_player.Event_FallDown += new delegate_FallDown(EventPlayerFallDown);

        // This also runs after BeginRun in the PrepareRun branch. The PrepareRun case in Update
        // calls ActivePlayer again when it finds the player inactive.
        GetClsPlayer().gameObject.SetActive(false);
        CatcherLeft.SetActive(false);
        CatcherRight.SetActive(false);
    }

    private void InActiveDaoShu()
    {
        // Hides every digit so that at most one is visible after the SetCurrentDaoShu overloads
        // run.
        for (int i = 0; i < DaoShu.Length; i++)
        {
            DaoShu[i].SetActive(false);
        }
    }
    /// <summary>
    /// Shows digit 1, 2 or 3 at scale zero, so the per-frame overload grows it from nothing. Any
    /// other value, such as 0 after the last tick, leaves all digits hidden.
    /// </summary>
    private void SetCurrentDaoShu(int daoshu)
    {
        InActiveDaoShu();
        if (daoshu == 1)
        {
            DaoShu[0].SetActive(true);
            DaoShu[0].transform.localScale = new Vector3(0f, 0f, 0f);
        }
        else if (daoshu == 2)
        {
            DaoShu[1].SetActive(true);
            DaoShu[1].transform.localScale = new Vector3(0f, 0f, 0f);
        }
        else if (daoshu == 3)
        {
            DaoShu[2].SetActive(true);
            DaoShu[2].transform.localScale = new Vector3(0f, 0f, 0f);
        }
    }
    /// <summary>
    /// Scale curve over the one-second life of each digit. At 1.0 s left the scale is 1-(0.25*4)=0,
    /// at 0.875 it is 0.5 and at 0.75 it is 1. It reaches 1.2 at 0.7, then holds at 1 from 0.7 down
    /// to 0.4, and is 0 below 0.4.
    /// </summary>
    private void SetCurrentDaoShu(int daoshu, float CurrentRemainTime)
    {
        InActiveDaoShu();
        float scale;
        if (CurrentRemainTime >= 0.7f)
        {
            scale = 1 - (CurrentRemainTime - 0.75f) * 4;
        }
        else if (CurrentRemainTime >= 0.4f)
        {
            scale = 1f;
        }
        else
        {
            scale = 0f;
        }
        // No range check: daoshu comes from (int)RemainTime, which with the three-second waits
        // used here is 1, 2 or 3 whenever this branch runs.
        DaoShu[daoshu - 1].SetActive(true);
        DaoShu[daoshu - 1].transform.localScale = new Vector3(scale, scale, scale);

    }
    /// <summary>
    /// The first fall brings the catchers in. A fall while they are still active leads to the
    /// revive prompt, except for beginners, whose fall is ignored.
    /// </summary>
    private void EventPlayerFallDown()
    {
        if (CatcherLeft.activeSelf)
        {
            if (DataManager.IsBeginner)
            {
                return;
            }
            else
            {
                SetGameFailType(GameFailType.CatchByCatcher);
                QuereRevive();
            }
        }
        else
        {
            ActiveCatcher(AppConfigs.CatcherNormalTime);
        }
    }
    #region unity functions    
    void OnApplicationFocus(bool hasFocus)
    {
        // Only on Android and only mid-run does a focus change pause the game.
        if (Application.platform == RuntimePlatform.Android && CurrentState == GameState.Normal)
        {
            PauseGame();
        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Reports seconds since the last pause in whole seconds: with lastTime 40 and
            // Time.time 125.7, it sends 85 and stores 125.
            int timeThisTime = (int)Mathf.Floor(Time.time) - lastTime;
            lastTime = (int)Mathf.Floor(Time.time);

            PrineRix.Intance().TordevikDataOnEvent("login", DataManager.LoginTimes.ToString(), timeThisTime.ToString());
        }
        else
        {
            // Returning from the background counts as a new login.
            DataManager.LoginTimes++;
        }

        // Runs on both pause and resume; PauseGame only acts in Normal or PrepareRun, so a second
        // call does nothing.
        PauseGame();
    }
    void OnApplicationQuit()
    {
        Debug.Log("--------OnApplicationQuit----------");
        // Measured from the last pause without updating lastTime.
        int timeThisTime = (int)Mathf.Floor(Time.time) - lastTime;
        PrineRix.Intance().TordevikDataOnEvent("login", DataManager.LoginTimes.ToString(), timeThisTime.ToString());
    }

    void Update()
    {
        // Unity maps the Android back key to Escape: it pauses during a run and asks to exit in
        // any other state.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (CurrentState == GameState.Normal)
            {
                PauseGame();
            }
            else
                QueryExitGame();
        }


        switch (CurrentState)
        {
            #region Pause State
            case GameState.Pause:
                {
                    //NothingTodo.
                    break;
                }
            #endregion
            #region Waiting State
            // Step 0 sets up the countdown once; step 1 runs each frame. Starting from RemainTime
            // 3, each second of CurrentRemainTime shows the next digit (3, 2, 1), and reaching 0
            // hands control to NextState.
            case GameState.Waiting:
                {
                    if (CurrentTaskIndex == 0)
                    {
                        //倒计时效果 
                        CurrentRemainTime = 1;
                        // The cast truncates, so a waiting time of 2.5 would first show 2.
                        SetCurrentDaoShu((int)RemainTime);
                        MusicManagerIns.PlayDaoShu();
                        CurrentTaskIndex = 1;


                        waitingLight.SetActive(true);
                        // The light's alpha starts at 0. It fades in while the first digit shows
                        // (RemainTime == 3) and fades out at half that rate afterwards.
                        color = waitingLight.renderer.material.GetColor("_TintColor");
                        color.a = 0;
                        waitingLight.renderer.material.SetColor("_TintColor", color);


                        // The player is lifted 5 units and falls back at 5 units per second, about
                        // one second, clamped at the saved ground height.
                        position = Cls_Player.transform.position;
                        y = position.y;
                        position.y += 5f;
                        Cls_Player.transform.position = position;
                    }
                    else if (CurrentTaskIndex == 1)
                    {
                        if (position.y > y)
                            position.y -= Time.smoothDeltaTime * 5f;
                        else
                            position.y = y;
                        Cls_Player.transform.position = position;

                        if (RemainTime == 3)
                        {
                            color.a += Time.smoothDeltaTime;
                            waitingLight.renderer.material.SetColor("_TintColor", color);
                        }
                        else
                        {
                            color.a -= Time.smoothDeltaTime / 2;
                            waitingLight.renderer.material.SetColor("_TintColor", color);
                        }
                        CurrentRemainTime -= Time.smoothDeltaTime;
                        if (CurrentRemainTime <= 0)
                        {
                            RemainTime--;
                            SetCurrentDaoShu((int)RemainTime);

                            if (RemainTime <= 0)
                            {
                                // Undoes any slow motion before play resumes.
                                Time.timeScale = 1;
                                InActiveDaoShu();
                                // Assigned directly, not through SetCurrentState. That method
                                // already applied the UI for the target state when Waiting began,
                                // because its UI block tests the requested state. CurrentTaskIndex
                                // goes back to 0 for the new state's first step.
                                CurrentState = NextState;
                                CurrentTaskIndex = 0;
                                MusicManagerIns.PlayDaoShuLast();
                                waitingLight.SetActive(false);
                            }
                            else
                            {
                                MusicManagerIns.PlayDaoShu();
                                CurrentRemainTime = 1;
                            }
                        }
                        else
                        {
                            SetCurrentDaoShu((int)RemainTime, CurrentRemainTime);
                        }
                    }
                    break;
                }
            #endregion
            #region Menu State
            case GameState.Menu:
                {
                    // Keeps the in-game UI hidden every frame while the menu is up.
                    if (GameUI.activeSelf)
                    {
                        HideUI(GameUI);
                    }
                    break;
                }
            #endregion
            #region MenuEndShowLight
            case GameState.MenuEndShowLight:
                {
                    break;
                }
            #endregion

            #region PreRun State
            case GameState.PrepareRun:
                {
                    // Brings back a player that Start hid after BeginRun.
                    if (!Trans_Player.gameObject.activeSelf)
                    {
                        ActivePlayer();
                    }

                    // The run animation restarts every frame: at speed 2 with the run sound when
                    // grounded, and at 1.7 without sound in the air.
                    if (cc.isGrounded)
                    {
                        //播放跑的动画
                        pc.Model.animation["run"].speed = 2;
                        pc.Model.animation.Play("run");
                        MusicManagerIns.PlayRun();
                    }
                    else
                    {
                        pc.Model.animation["run"].speed = 1.7f;
                        pc.Model.animation.Play("run");
                    }
                    // Recovers from ActivePlayer's 0.56 time scale at 0.1 per second of scaled
                    // time, about 4.4 seconds of game time.
                    RestoreTimeScale(0.1f);
                    break;
                }
            #endregion
            #region Normal State
            case GameState.Normal:
                {
                    // Recovers time scale three times faster than PrepareRun.
                    RestoreTimeScale(0.3f);
                    if (RenderSettings.fog && RenderSettings.fogDensity < 0.05f)
                    {
                        // Fog thickens by 0.01 per second up to 0.05; from LoadMainMenu's 0.02 it
                        // takes about 3 seconds.
                        RenderSettings.fogDensity += Time.smoothDeltaTime / 10f;
                        if (RenderSettings.fogDensity > 0.05f)
                        {
                            RenderSettings.fogDensity = 0.05f;
                        }
                    }
                    break;
                }
            #endregion

            //Player Touch Finish Line. Show Animation
            case GameState.ShowSucessAnim:
                {
                    // Freezes time and hides the camera once, on the first frame of this state.
                    if (CurrentTaskIndex == 0)
                    {
                        Time.timeScale = 0f;
                        NormalCamera.gameObject.SetActive(false);
                        CurrentTaskIndex = 1;
                    }
                    break;
                }
            #region GameFailState
            case GameState.GameFail:
                {
                    //NothingToDo.
                    break;
                }
            #endregion
            #region QueryRevive
            // The three prompts share one staged sequence. In step 0 RemainTime counts down
            // (QuereRevive sets it to 1 s). Step 1 hides the player and catchers for 0.5 s. Step 2
            // shows the matching prompt, and step 3 runs the revive countdown.
            case GameState.QueryRevive:
            case GameState.QueryBuyDrag:
            case GameState.QueryGotoStore:
                {
                    if (CurrentTaskIndex == 0)
                    {
                        RemainTime -= Time.smoothDeltaTime;
                        if (RemainTime <= 0)
                        {
                            CurrentTaskIndex = 1;
                            RemainTime = 0.5f;
                        }
                    }
                    else if (CurrentTaskIndex == 1)
                    {
                        Player player = GetClsPlayer();
                        if (player.gameObject.activeSelf)
                        {
                            player.gameObject.SetActive(false);
                        }
                        CatcherLeft.SetActive(false);
                        CatcherRight.SetActive(false);
                        RemainTime -= Time.smoothDeltaTime;

                        if (RemainTime <= 0)
                        {
                            CurrentTaskIndex = 2;
                        }
                    }
                    else if (CurrentTaskIndex == 2)
                    {
                        // The case only admits these three states, so one of the branches below
                        // always assigns query.
                        GameObject query = null;
                        if (CurrentState == GameState.QueryRevive)
                        {
                            query = QueryReviveUI;
                        }
                        else if (CurrentState == GameState.QueryBuyDrag)
                        {
                            query = QueryBuyDragUI;
                        }
                        else if (CurrentState == GameState.QueryGotoStore)
                        {
                            query = GameObjectQueryGotoStore;
                        }
                        ShowUI(query);

                        // The buy and store prompts park at step 999 and wait for the player. Only
                        // the revive prompt moves to the ten-second countdown in step 3.
                        if (query == QueryBuyDragUI)
                        {
                            string chinaOp = GetOperators();
                            OperatorsChoose choose = QueryBuyDragUI.GetComponent<OperatorsChoose>();
                            choose.SetOP(chinaOp);
                            CurrentRemainTime = 0;
                            CurrentTaskIndex = 999;//直到购买完成或退出设为3
                            timecount = 0;
                        }
                        else if (query == QueryReviveUI)
                        {
                            ReviveForm form = QueryReviveUI.GetComponent<ReviveForm>();
                            bool actived = IsGameActived();
                            // The form is reset with the activation flag, so it can change with
                            // DataManager.IsActived.
                            form.Reset(actived);
                            CurrentRemainTime = 10;
                            CurrentTaskIndex = 3;
                            timecount = 10;
                        }
                        else if (query == GameObjectQueryGotoStore)
                        {
                            CurrentRemainTime = 0;
                            CurrentTaskIndex = 999;//直到退出设为3
                            timecount = 0;
                        }
                    }
                    else if (CurrentTaskIndex == 3)
                    {
                        // timecount falls by at most one per frame whenever it differs from
                        // floor(CurrentRemainTime). Starting at 10, the first frame gives 9.98,
                        // floor 9, so it becomes 9 and shows "9". At 8.99 it becomes 8, and so on
                        // down to 0.
                        CurrentRemainTime -= Time.smoothDeltaTime;
                        if (timecount != Mathf.Floor(CurrentRemainTime))
                        {
                            timecount--;
                            // Only values 0 to 9 are shown; anything else blanks the label.
                            if (timecount < 10 && timecount > -1)
                            {
                                ReviveCountDownNum.text = timecount.ToString();
                            }
                            else
                            {
                                ReviveCountDownNum.text = string.Empty;
                            }
                            if (CurrentState == GameState.QueryRevive)
                            {
                                MusicManagerIns.PlayDaoShu();
                            }
                            else
                            {
                                MusicManagerIns.PlayDaoShu();
                            }
                        }
                        // GameFail leaves this state through GameFailDetail, so this branch fires
                        // once.
                        if (timecount <= 0)
                        {
                            MusicManagerIns.PlayDaoShuLast();
                            GameFail();
                        }
                    }
                    break;
                }
            #endregion
            #region ChallengeGameOverUI
            case GameState.ChallengeGameOverUI:
                {
                    //NothingTodo
                    break;
                }
            #endregion
        }
        // The beginner gesture cooldown runs down in every state, including Pause.
        if (beginnerGestureTimeGap > 0)
        {
            beginnerGestureTimeGap -= Time.smoothDeltaTime;
        }
    }
    #endregion

    #region public functions
    /// <summary>
    /// Caches the Player on first use. ActivePlayer and the Waiting step read Cls_Player directly,
    /// so they depend on this having run first.
    /// </summary>
    private Player GetClsPlayer()
    {
        if (Cls_Player == null)
        {
            Cls_Player = Trans_Player.GetComponent<Player>();
        }
        return Cls_Player;
    }

    private AimFollowPlayer GetClsAimFollowPlayer()
    {
        if (Cls_AimFollowPlayer == null)
        {
            Cls_AimFollowPlayer = GO_AimFollowPlayer.GetComponent<AimFollowPlayer>();
        }
        return Cls_AimFollowPlayer;
    }

    /// <summary>
    /// Does nothing when the state is unchanged, so repeated requests neither re-apply the UI nor
    /// reset CurrentTaskIndex. A positive waitingTime enters Waiting and stores the target in
    /// NextState. The UI block below is keyed on the requested state either way.
    /// </summary>
    public void SetCurrentState(GameState state, float waitingTime)
    {
        if (CurrentState != state)
        {
            if (waitingTime > 0)
            {
                RemainTime = waitingTime;
                CurrentState = GameState.Waiting;
                NextState = state;
            }
            else
            {
                CurrentState = state;
                if (CurrentState == GameState.Normal)
                {
                    WaterMgrIns.DisableUV();
                }
            }
            CurrentTaskIndex = 0;

            //Caculate Which Additional Form we need show.
            if (state == GameState.GameFail)
            {
                Debug.Log("state == GameState.GameFail");
                ShowUI(GameFailUI);
                HideUI(GamePauseUI);
                int levelID;
                // Distance bands, with limits inclusive: up to 500 m gives 0, 1500 gives 1, 3000
                // gives 2, 6000 gives 3, and more gives 4. For example, 2000 m gives level 2,
                // saved as 3.
                int meter = Statics3dIns.CurrentMeter;
                if (meter <= 500)
                    levelID = 0;
                else if (meter <= 1500)
                    levelID = 1;
                else if (meter <= 3000)
                    levelID = 2;
                else if (meter <= 6000)
                    levelID = 3;
                else
                    levelID = 4;
                GetClsPlayer().ChengHao_Ach = levelID;
                DataManager.GetInstance().SaveGameLevel(levelID + 1);

                // Water UV animation turns on at game over and off when Normal is entered
                // directly, and in Start.
                WaterMgrIns.EnableUV();
            }
            else if (state == GameState.Pause)
            {
                ShowUI(GamePauseUI);
                HideUI(GameFailUI);
            }
            else if(state == GameState.ChallengeGameOverUI)
            {
                ShowUI(ChallengeGameOverUI);
            }
            else if (state == GameState.Normal || state == GameState.PrepareRun)
            {
                HideUI(GamePauseUI);
                HideUI(GameFailUI);
                HideUI(QueryReviveUI);
                HideUI(QueryBuyDragUI);
            }
        }
    }

    /// <summary>
    /// Resets health, shows the player in its jump animation and drops time scale to 0.56. The
    /// PrepareRun and Normal branches of Update then ramp it back to 1.
    /// </summary>
    private void ActivePlayer()
    {
        Cls_Player.resetBlood();//复活时重设血量
        Trans_Player.gameObject.SetActive(true);
        PlayerControl playercontrol = Trans_Player.GetComponent<PlayerControl>();
        playercontrol.Model.animation.Play("jump");
        MusicManagerIns.PlayJump();

        Time.timeScale = 0.56f;
    }

    /// <summary>
    /// Both catchers and the red warning appear together. The warning is hidden through Invoke by
    /// method name after livetime scaled seconds, so renaming HideRedWarnning breaks it silently.
    /// </summary>
    public void ActiveCatcher(float livetime)
    {
        CatcherLeft.SetActive(true);
        CatcherRight.SetActive(true);
        RedWarnning.SetActive(true);
        Invoke("HideRedWarnning", livetime);
        PlayerCatcher catcherscript = CatcherLeft.GetComponent<PlayerCatcher>();
        catcherscript.Init(livetime);
        catcherscript = CatcherRight.GetComponent<PlayerCatcher>();
        catcherscript.Init(livetime);
    }
    private void HideRedWarnning()
    {
        RedWarnning.SetActive(false);
    }
    /// <summary>
    /// Raises time scale by speed per second of smoothed frame time and clamps at 1. It does
    /// nothing once the scale is 1 or more.
    /// </summary>
    private void RestoreTimeScale(float speed)
    {
        if (Time.timeScale < 1)
        {
            Time.timeScale += Time.smoothDeltaTime * speed;
            if (Time.timeScale > 1)
            {
                Time.timeScale = 1;
            }
        }
    }

    /// <summary>
    /// Both helpers dereference go, so a missing inspector reference throws here.
    /// </summary>
    private void HideUI(GameObject go)
    {
        go.SetActive(false);
    }
    private void ShowUI(GameObject go)
    {
        go.SetActive(true);
    }

    public void DoShake(float shakeTime)
    {
        NormalCamera.Shake(shakeTime);
    }

    #region Button Evnet
    //普通模式开始游戏
    public void DoStartGame()
    {
        // Beginners start with the flag already set, so they never see the new-record tip.
        isNewRecord = DataManager.IsBeginner;
        BeginRun();
        PrineRix.Intance().OnBegin("StartGameFromNormal");
    }
    /// <summary>
    /// Sets PrepareRun directly, not through SetCurrentState, so no state UI is applied and
    /// CurrentTaskIndex is left unchanged. The player starts at the first entry of
    /// DifficultySpeeds.
    /// </summary>
    private void BeginRun()//开始游戏
    {
        CurrentState = GameState.PrepareRun;
        ActivePlayer();
        ActiveCatcher(AppConfigs.CatcherStartTime);
        if (MainUI != null)
        {
            HideUI(MainUI);
        }

        //player scale
        Player player = GetClsPlayer();
        player.SetMaxSpeed(player.DifficultySpeeds[0]);
        player.ResetValue();
        DoShake(0f);
        ShowUI(GameUI);
        MusicManagerIns.PlayGameBackground();
        eatDrugCount = 0;
    }
    public void ReturnGame()
    {
        // Resumes the saved state after a three-second countdown through Waiting.
        SetCurrentState(PreState, 3f);
        ShowUI(GameUI);
    }
    public void PauseGame()
    {
        // Only a running game can pause, so PreState always holds Normal or PrepareRun.
        if (CurrentState == GameState.Normal || CurrentState == GameState.PrepareRun)
        {
            HideUI(GameUI);
            PreState = CurrentState;
            SetCurrentState(GameState.Pause, 0f);
            Player cls_player = GetClsPlayer();
            cls_player.ClearState();
            CharacterMotor motor = cls_player.GetCharacterMotor();
            // Moving platforms are turned off so nothing carries the paused player; ReviveSuccess
            // turns them back on.
            motor.movingPlatform.enabled = false;

            MusicManagerIns.PauseBackgroudMusic();
        }
    }
    public void LoadMainMenu()//按下结束按钮
    {
        // Reports the coins from this run, then tags the failure as challenge or normal, based on
        // ChallengeMode at the time of the call.
        PrineRix.Intance().OnReward(Cls_Player.TaskCoinCount, "getbyLevel");
        PrineRix.Intance().TordevikDataOnEvent("gold", "getbyLevel", Cls_Player.TaskCoinCount.ToString());

        if (RankManager.Instance.ChallengeMode)
        {
            PrineRix.Intance().OnFailed("StartGameFromChallenge", "Failed");
        }
        else
        {
            PrineRix.Intance().OnFailed("StartGameFromNormal", "Failed");
        }
		activeFormShowed = false;

        // The record is saved before the statistics it reads are zeroed.
        SetMaxRecord(Statics3dIns.CurrentMeter);
        Statics3dIns.CurrentMeter = 0;
        Statics3dIns.CurrentGoldCount = 0;
        Statics3dIns.CurrentScore = 0;
        // Makes any later Start open on the menu.
        InitState = GameState.Menu;
        SetCurrentState(GameState.Menu, 0f);
        Pool.GetInstance().Clean();
        GetClsPlayer().Restart();
        GetClsAimFollowPlayer().Restart();
        ShowStartScence();
        this.MapManager.Restart();
        GameFailUI.SetActive(false);
        GameUI.SetActive(true);
        CatcherLeft.SetActive(false);
        CatcherRight.SetActive(false);
        ChallengeGameOverUI.SetActive(false);
        NormalCamera.Restart();
        GetClsPlayer().gameObject.SetActive(false);
        HideUI(GameUI);
        HideUI(GamePauseUI);
        HideUI(GiftUI);
        ShowUI(MainUI);
        // Forces a full collection while no run is active.
        System.GC.Collect();
        // Starts fog thin again; the Normal state thickens it back to 0.05.
        RenderSettings.fogDensity = 0.02f;
        if (PrineRix.Intance().GetMusicControl())
        {
            MusicManagerIns.PlayUIBackground();
        }
    }
    /// <summary>
    /// 不返还主菜单，直接进行下一局游戏
    /// </summary>
    public void LoadNewGame()
    {
        // Reports the finished run as failed and the new one as begun, both under the normal-mode
        // tag.
        PrineRix.Intance().OnReward(Cls_Player.TaskCoinCount, "getbyLevel");
        PrineRix.Intance().TordevikDataOnEvent("gold", "getbyLevel", Cls_Player.TaskCoinCount.ToString());
        PrineRix.Intance().OnFailed("StartGameFromNormal", "Failed");
        PrineRix.Intance().OnBegin("StartGameFromNormal");

        activeFormShowed = false;
        isNewRecord = DataManager.IsBeginner;
        SetMaxRecord(Statics3dIns.CurrentMeter);
        Statics3dIns.CurrentMeter = 0;
        Statics3dIns.CurrentGoldCount = 0;
        Statics3dIns.CurrentScore = 0;
        // Makes any later Start go straight into a run.
        InitState = GameState.PrepareRun;
        Pool.GetInstance().Clean();        
        GetClsPlayer().Restart();
        // BeginRun below calls ActivePlayer again and sets PrepareRun itself, so the
        // SetCurrentState call further down finds the state already set.
        ActivePlayer();
        BeginRun();
        GetClsAimFollowPlayer().Restart();
        ShowStartScence();
        this.MapManager.Restart();
        SetCurrentState(GameState.PrepareRun, 0f);
        GameFailUI.SetActive(false);
        GameUI.SetActive(true);
        ChallengeGameOverUI.SetActive(false);
        NormalCamera.Restart();
        HideUI(GamePauseUI);

    }

    public void GameFail()//不带入海里而游戏失败
    {
        // Guarded so a second failure in the same run does not count twice.
        if (CurrentState != GameState.GameFail)
        {
            Player cls_player = GetClsPlayer();

            cls_player.GameFail = true;

            // Adds to the play count and stores the result in DataManager.
            cls_player.AddCounts(cls_player.SavePlayGameTimes, out cls_player.SavePlayGameTimes);
            DataManager.SavePlayGameTimes = cls_player.SavePlayGameTimes;
            GameFailDetail();
        }
    }
    public void GameFailRushIntoSea(int remainheart)
    {
    }
    /// <summary>
    /// Challenge runs end on the challenge game-over screen; other runs end on the normal fail
    /// screen, which also saves the distance level.
    /// </summary>
    private void GameFailDetail()
    {
        if (CurrentState != GameState.GameFail)
        {
            SetMaxRecord(Statics3dIns.CurrentMeter);
            if (RankManager.Instance.ChallengeMode)
            {
                RankManager.Instance.IsGameSuccess = false;
                SetCurrentState(GameState.ChallengeGameOverUI, 0f);
            }
            else
            {
                SetCurrentState(GameState.GameFail, 0f);
            }

            HideUI(QueryReviveUI);
            HideUI(QueryBuyDragUI);
            HideUI(GameUI);
            // A run ending within 500 m adds to a stored counter; a longer run clears it.
            if (Statics3dIns.CurrentMeter <= 500)
            {
                DataManager.GetInstance().SetFail800MeterAdd();
            }
            else
            {
                DataManager.GetInstance().ClearFail800Meter();
            }
            PrineRix.Intance().TordevikDataOnEvent("length", Statics3dIns.CurrentMeter.ToString(), "die");
        }
    }
    /// <summary>
    /// Rounds the current distance up to a multiple of 500: 1234 gives 2 plus a remainder, so 3,
    /// returning 1500. 1000 stays 1000 and 0 stays 0.
    /// </summary>
    public int GetCurrentMeterDistanceForStatics()
    {
        int distacne = (Statics3dIns.CurrentMeter) / mul;
        if ((Statics3dIns.CurrentMeter) % mul > 0)
        {
            distacne++;
        }
        return distacne * mul;
    }
    /// <summary>
    /// Opening the store also hides the go-to-store prompt and resets the store's contents.
    /// </summary>
    public void ShowShop()
    {
        ShowUI(StoreUI);
        HideQueryGotoStore();
        Store store = StoreUI.GetComponent<Store>();
        store.Reset();
    }
    public void CloseShop()
    {
        HideUI(MoneyTipForm);
        //支付超过5元购买的提示界面
        HideUI(MoneyTipForm_DirectBuy);
        HideUI(StoreUI);
        // If the store was opened from the go-to-store prompt, closing it returns to the revive or
        // buy prompt; otherwise it goes back to the menu.
        if (CurrentState == GameState.QueryGotoStore)
        {
            //start game
            QuereRevive();
            Debug.Log("QueryRevive!");
        }
        else
        {
            SetCurrentState(GameState.Menu, 0f);
            if (!MainUI.activeSelf)
            {
                MainUI.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Each call adds the gift's gold and five drugs.
    /// </summary>
    public void ShowGiftUI()
    {
        SetCurrentState(GameState.Gift, 0f);
        ShowUI(GiftUI);
        DataManager.TotalGoldCount += 8888;
        DataManager.DrugCount += 5;
    }
    public void CloseGiftUI()
    {
        SetCurrentState(GameState.Menu, 0f);
        HideUI(GiftUI);
    }
	public void ShowLevelUI()
	{
		SetCurrentState(GameState.GameLevel, 0f);
		ShowUI(GameLevelUI);
	}
	public void CloseLevelUI()
	{
		SetCurrentState(GameState.Menu,0f);
		HideUI(GameLevelUI);
	}
    /// <summary>
    /// Uses one drug to revive; with none left it switches to the buy prompt.
    /// </summary>
    public void Revive()
    {
        int drugCount = DataManager.DrugCount;
        Debug.Log("Current Drug Count is" + drugCount);
        if (drugCount > 0)
        {
            drugCount--;
            DataManager.DrugCount = drugCount;
            ReviveSuccess();
        }
        else
        {
            //道具不足，走买道具流程
            SetCurrentState(GameState.QueryBuyDrag, 0f);
            Debug.Log("Show Query Buy DragUI");
        }
    }
    public void ReviveSuccess()//复活
    {
        // The player is parented to the map's revive marker, with zero local position and
        // rotation, so it appears exactly there.
        GameObject revivepos = MapManager.GetRevivePosition();
        Player cls_player = GetClsPlayer();
        cls_player.ClearState();

        // Updates the per-run and saved use counts; the saved count goes into DataManager.
        cls_player.AddCounts(cls_player.UseDragCount, out cls_player.UseDragCount);
        cls_player.AddCounts(cls_player.SaveUseDragCount_Ach, out cls_player.SaveUseDragCount_Ach);
        DataManager.SaveUseDragCount_Ach = cls_player.SaveUseDragCount_Ach;

        eatDrugCount++;

        Trans_Player.parent = revivepos.transform;
        Trans_Player.localPosition = Vector3.zero;
        Trans_Player.localEulerAngles = Vector3.zero;

        Trans_Player.gameObject.SetActive(true);
        // Play resumes in Normal after the three-second countdown, which lifts and drops the
        // player onto the marker.
        SetCurrentState(GameState.Normal, 3f);
        Player.CiTieAction = false;
        // Catchers are moved far off before being hidden, so they are out of the way when next
        // activated.
        CatcherLeft.transform.position = new Vector3(-1000f, -1000f, -1000f);
        CatcherLeft.SetActive(false);
        CatcherRight.transform.position = new Vector3(-1000f, -1000f, -1000f);
        CatcherRight.SetActive(false);

        NormalCamera.Shake(0f);
        CharacterMotor motor = cls_player.GetCharacterMotor();
        motor.movingPlatform.enabled = true;

        cls_player.resetBlood();

        PrineRix.Intance().TordevikDataOnEvent("length", Statics3dIns.CurrentMeter.ToString(), "revive");
    }
    public void BuyDrag()
    {
        // Asks the plugin to charge for drugs; BuyDragSucess applies the result.
        MoneyPay(2, "BuyDrag", "2", 0);
    }
    public void BuyDragSucess()
    {
        DataManager.DrugCount += AppConfigs.Money_2BuyDragCount;

        // Returns to the revive prompt. Because SetCurrentState resets CurrentTaskIndex to 0, the
        // staged sequence reruns: the 0.5 s hide, then the revive form reset and a fresh
        // ten-second countdown.
        SetCurrentState(GameState.QueryRevive, 0f);
        HideUI(QueryBuyDragUI);
        ShowUI(QueryReviveUI);
    }
    public void QuereRevive()
    {
        // While the activation form is up, falls and store closes do not open the revive flow.
        if (CurrentState == GameState.ActivateGame)
        {
            return;
        }

        int drugCount = GetCurrentDrugCount();
        // The state is only set when it differs, but the stage and one-second delay below are
        // reset on every call.
        if (drugCount > 0)
        {
            if (CurrentState != GameState.QueryRevive)
            {
                SetCurrentState(GameState.QueryRevive, 0f);
            }
        }
        else if (CurrentState != GameState.QueryBuyDrag)
        {
            SetCurrentState(GameState.QueryBuyDrag, 0f);
        }

        CurrentTaskIndex = 0;
        RemainTime = 1f;
        Player player = GetClsPlayer();
        // Stops the player and disables moving platforms while the prompt is shown.
        player.ClearState();
        CharacterMotor motor = player.GetCharacterMotor();
        motor.movingPlatform.enabled = false;
        // Clears any countdown digit left from an interrupted Waiting state.
        InActiveDaoShu();
    }
    public void Recatcher()
    {
        ActiveCatcher(AppConfigs.CatcherNormalTime);
    }
    public void ShowFog()
    {
    }

    public void HideFog()
    {
    }

    /// <summary>
    /// Called when the run proper begins: the camera follows the player, the state goes to Normal
    /// and distance counting starts.
    /// </summary>
    public void StartCalculate()
    {
        NormalCamera.ChangeState(CameraState.Follow);
        SetCurrentState(GameState.Normal, 0f);
        BeginCalculateMeter = true;
    }
    public void HideStartScence()
    {
        StartScence.SetActive(false);
    }
    public void ShowStartScence()
    {
        StartScence.SetActive(true);
    }

    //借口充值界面
    #region Pay form
    public void CloseMoneyTipForm()
    {
        HideUI(MoneyTipForm);
    }
    public void ShowMoneyTipForm()
    {
        ShowUI(MoneyTipForm);
        // The operator string from the plugin is cached after the first call; each payment form
        // receives it.
        string chinaOp = GetOperators();
        OperatorsChoose choose = MoneyTipForm.GetComponent<OperatorsChoose>();
        choose.SetOP(chinaOp);
    }

    public void ShowBuyGoldDirectForm()
    {
        // Plays the not-enough-gold sound before offering a direct purchase.
        MusicManagerIns.PlayBuyItemFalse();
        ShowUI(MoneyTipForm_DirectBuy);
        string chinaOp = GetOperators();
        OperatorsChoose choose = MoneyTipForm_DirectBuy.GetComponent<OperatorsChoose>();
        choose.SetOP(chinaOp);
    }
    public void CloseBuyGoldDirectForm()
    {
        HideUI(MoneyTipForm_DirectBuy);
    }

    public void ShowHelp()
    {
        HelpUI.SetActive(true);
    }

    public void CloseHelp()
    {
        HelpUI.SetActive(false);
        // Closing help restores the main menu if it was hidden.
        if (!MainUI.activeSelf)
        {
            MainUI.SetActive(true);
        }
    }

    public void BuyGold()//buyGold 用于从界面上点购买金币
    {
        // Asks the plugin to charge for gold; BuyGoldSuccess applies the result.
        MoneyPay(2, "BuyGold", "3", 10000);

    }

    public void BuyGoldSuccess()
    {
        MusicManagerIns.PlayBuyItemSuccess();
        // Adds gold, closes both payment forms and updates the store label from the new total.
        DataManager.TotalGoldCount += AppConfigs.Money2_Gold;
        CloseMoneyTipForm();
        CloseBuyGoldDirectForm();
        int gold = DataManager.TotalGoldCount;
        StoreGold.text = gold.ToString();
        PrineRix.Intance().TordevikDataOnEvent("gold", "getbybuy", AppConfigs.Money2_Gold.ToString());
    }
    #endregion

    #region 运营商判断
    /// <summary>
    /// Every purchase in this class goes through here to the Android plugin.
    /// </summary>
    public void MoneyPay(int money, string title, string id, double virtualGold)
    {
        AndroidPlugin.MoneyPay(money, title, id, virtualGold);
    }

    public bool IsGameActived()
    {
        return DataManager.IsActived;
    }

    public void ShowGameActivedForm()
    {
        // Shown at most once per run; the ActivateGame state also makes QuereRevive ignore falls
        // meanwhile.
        if (!activeFormShowed)
        {
            activeFormShowed = true;
            HideUI(QueryReviveUI);
            ShowUI(ActiveGameForm);
            SetCurrentState(GameState.ActivateGame, 0);
            string chinaOp = GetOperators();
            OperatorsChoose choose = ActiveGameForm.GetComponent<OperatorsChoose>();
            choose.SetOP(chinaOp);
        }
    }

    public void CancelGameActiveForm()
    {
        HideUI(ActiveGameForm);
        // Declining activation ends the run as a failure.
        this.GameFail();
    }
    public void DoActiveGame()
    {
        MoneyPay(4, "ActiveGame", "1", 0);
    }
    /// <summary>
    /// Marks the game as activated, grants three drugs and the activation bonus, resumes Normal and
    /// notifies subscribers.
    /// </summary>
    public void ActiveGameSucess()
    {
        DataManager.IsActived = true;

        HideUI(ActiveGameForm);
        DataManager.DrugCount += 3;

        SetCurrentState(GameState.Normal, 0);
        if (event_GameActived != null)
            event_GameActived(true);
        DataManager.TotalGoldCount += AppConfigs.Money_ActiveGameBonus;

        PrineRix.Intance().TordevikDataOnEvent("gold", "getbygift", AppConfigs.Money_ActiveGameBonus.ToString());
        PrineRix.Intance().OnReward(AppConfigs.Money_ActiveGameBonus, "getbygift");

    }

    public void SetGameFailType(GameFailType failtype)
    {
    }
    public int GetCurrentDrugCount()
    {
        return DataManager.DrugCount;
    }
    #endregion
    #endregion
    #endregion

    #region 6-6师傅邮件中反应的场景处理
    public void SetBeginnerGesture(SlideDirction dir)
    {
        // Enters the Beginner state and records the gesture unless the cooldown from SetPlayerDir
        // is still running.
        if (beginnerGestureTimeGap <= 0)
        {
            SetCurrentState(GameState.Beginner, 0);
            beginnerSlideDir = dir;
        }
    }
    public SlideDirction GetBeginnerSlide()
    {
        return beginnerSlideDir;
    }
    /// <summary>
    /// Applies the beginner's turn, resumes Normal and starts the 0.5 s cooldown, so another
    /// gesture cannot start at once.
    /// </summary>
    public void SetPlayerDir(SlideDirction dir)
    {
        GetClsPlayer().BeginnerTureDirect(dir);
        SetCurrentState(GameState.Normal, 0);
        beginnerGestureTimeGap = beginnerGestureTimeGapConst;
    }
    #endregion


    public void BeginnerEnd()
    {
        MusicManagerIns.PlayBeginnerComplete();
        DataManager.GetInstance().BeginnerEnd();
        GameTip_NewGamerEnd.SetActive(true);
    }
    public void TodoGood()
    {
        GameTip_DoGood.SetActive(true);
        // Hidden through Invoke by method name after 1.5 scaled seconds.
        Invoke("HideDoGood", 1.5f);
    }
    public void HideDoGood()
    {
        GameTip_DoGood.SetActive(false);
    }
    public void CheckMaxRecord(int record)
    {
        // Shows the tip the first time a run passes the stored record; isNewRecord stops repeats.
        if (isNewRecord == false && record > DataManager.MaxRecord)
        {
            isNewRecord = true;
            GameTip_NewRecord.SetActive(true);
            MusicManagerIns.PlayCongratulation();
        }
    }
    public void SetMaxRecord(int newRecord)
    {
        // Only a strictly higher distance is stored and sent with the current score; equal or
        // lower values change nothing.
        if (newRecord > DataManager.MaxRecord)
        {
            DataManager.MaxRecord = newRecord;
            AndroidPlugin.SendHighMeter(newRecord);
            AndroidPlugin.SendHighScore(Statics3dIns.CalculateScore());
        }
    }
    //梦工厂排行榜
    public void QQCenter()
    {
        AndroidPlugin.QQCenter();
    }
    public void QQHighScore()
    {
        AndroidPlugin.QQHighScore();
    }

    /// <summary>
    /// Cached operator string: the plugin is asked on first use, and again on each call while its
    /// answer is null.
    /// </summary>
    private string chinaoperator = null;
    public string GetOperators()
    {
        if (null == chinaoperator)
        {
            chinaoperator = AndroidPlugin.GetOperators();
        }

        return chinaoperator;
    }
    public void QueryExitGame()
    {
        AndroidPlugin.QueryExit();
    }
    public void ShowQueryGotoStore()
    {
        ShowUI(GameObjectQueryGotoStore);
        // The prompt is shown here and the state change starts the staged query sequence in
        // Update.
        SetCurrentState(GameState.QueryGotoStore, 0);
    }
    public void HideQueryGotoStore()
    {
        HideUI(GameObjectQueryGotoStore);
    }

    //截屏分享部分
    public void SendWeibo()
    {
        // Unity writes the capture at the end of the frame, not during this call.
        Application.CaptureScreenshot("ScreenShotcut.png");
        Debug.Log("take a ScreenShot");
    }

    //sound
    public void ResetGoldAnim()
    {
        GoldAnim.SetActive(false);
    }
	public void ResetLostHPAnim() {
		LostHPAnim.SetActive(false);
	}

    //任务界面
    public void ShowTaskUI()
    {
        TaskUI.SetActive(true);
        ShowTask();
    }
    public void CloseTaskUI()
    {
        TaskUI.SetActive(false);
    }

    /// <summary>
    /// Switches the task window to the daily-task tab. The chosen tab plays forward and gets depth
    /// 2 so it draws over the other tab, which plays in reverse at depth 1. Find returns null for a
    /// missing child, which would throw here.
    /// </summary>
    public void ShowTask()//任务界面在日常任务上的选择操作
    {
        TaskContainer.SetActive(true);
        AchievementContainer.SetActive(false);

        Transform btn_talk_task = TaskUI.transform.Find("ShowTaskAnim");
        PlayBtnAnim(btn_talk_task, "PlayForward");
        UISprite Task = btn_talk_task.gameObject.GetComponent<UISprite>();
        Task.depth = 2;

        Transform btn_talk_achievement = TaskUI.transform.Find("ShowAchievementAnim");
        PlayBtnAnim(btn_talk_achievement, "PlayReverse");
        UISprite Achievement = btn_talk_achievement.gameObject.GetComponent<UISprite>();
        Achievement.depth = 1;
    }
    /// <summary>
    /// Mirror of ShowTask, with the achievement tab in front.
    /// </summary>
    public void ShowAchievement()//任务界面上成就的选择
    {
        AchievementContainer.SetActive(true);
        TaskContainer.SetActive(false);

        Transform btn_talk_achievement = TaskUI.transform.Find("ShowAchievementAnim");
        PlayBtnAnim(btn_talk_achievement, "PlayForward");
        UISprite Achievement = btn_talk_achievement.gameObject.GetComponent<UISprite>();
        Achievement.depth = 2;

        Transform btn_talk_task = TaskUI.transform.Find("ShowTaskAnim");
        PlayBtnAnim(btn_talk_task, "PlayReverse");
        UISprite Task = btn_talk_task.gameObject.GetComponent<UISprite>();
        Task.depth = 1;
    }

    /// <summary>
    /// Enables every tweener on the button and plays it in the given direction; any other string
    /// only enables them.
    /// </summary>
    private void PlayBtnAnim(Transform btntr, string str)//播放按钮动画
    {
        UITweener[] tweeners = btntr.gameObject.GetComponents<UITweener>();
        if (tweeners.Length > 0)
        {
            for (int i = 0; i < tweeners.Length; i++)
            {
                tweeners[i].enabled = true;
                if (str == "PlayForward")
                {
                    tweeners[i].PlayForward();
                }
                else if (str == "PlayReverse")
                {
                    tweeners[i].PlayReverse();
                }
            }
        }
    }

    //进入挑战排行榜界面
    public void ShowChallengeUI()
    {
        ChallengeUI.SetActive(true);
    }

    /// <summary>
    /// Also hides the player list, so it starts hidden the next time the challenge screen opens.
    /// </summary>
    public void CloseChallengeUI()
    {
        ChallengeUI.SetActive(false);

        GameObject playerscontainer = ChallengeUI.transform.Find("PlayersContainer").gameObject;
        playerscontainer.SetActive(false);
    }


    /// <summary>
    /// Closes the ID-created and input frames, then asks RankManager to refresh the leaderboard
    /// top.
    /// </summary>
    public void CloseCreateSuccessFrame()//关闭创建挑战排行榜ID成功页面
    {
        GameObject frame = ChallengeUI.transform.Find("CreateIdSuccesslFrame").gameObject;
        frame.SetActive(false);
        GameObject frame1 = ChallengeUI.transform.Find("InputFrame").gameObject;
        frame1.SetActive(false);

        RankManager.Instance.UpdateChallengeTop();
    }

    public void CloseMsgTipFrame()
    {
        GameObject frame = PostFrame.transform.Find("MsgTipFrame").gameObject;
        frame.SetActive(false);
    }

    //挑战模式
    public void ChallengeGame()
    {
        // Each challenge start uses one stored attempt; with none left, the buy-attempts frame
        // opens instead.
        if (DataManager.ChallengeTimes > 0)
        {
            RankManager.Instance.ChallengeMode = true;

            CloseChallengeUI();
            // ChallengeMode is set first, so a failure in this run goes to the challenge game-over
            // screen.
            BeginRun();
            DataManager.ChallengeTimes--;
            PrineRix.Intance().OnBegin("StartGameFromChallenge");
        }
        else
        {
            GameObject frame = ChallengeUI.transform.Find("BuyChallengeTimes").gameObject;
            frame.SetActive(true);
        }
    }


    public void ReturnToChallengeUI()
    {
        // LoadMainMenu runs while ChallengeMode is still true, so it reports a challenge failure.
        // Its main menu is then hidden again.
        LoadMainMenu();
        HideUI(MainUI);
        RankManager.Instance.ChallengeMode = false;
        ShowChallengeUI();
    }

    //领取奖励
    public void ChallengeGetReward()
    {
        // The reward button is disabled after claiming and the reward light is shown.
        RankManager.Instance.ChallengeReward();

		Transform reward = ChallengeUI.transform.Find("RewardFrame");
		reward = reward.Find("reward");
		reward = reward.Find("rewardBtn");
		UIButton btn=reward.GetComponent<UIButton>();
		btn.isEnabled=false;

        RewardLightAnim.SetActive(true);
    }
    public void ChallengeUnrewardTip()
    {
        Transform RewardFrame = ChallengeUI.transform.Find("RewardFrame");

        GameObject TipFrame = RewardFrame.Find("TipFrame").gameObject;
        TipFrame.SetActive(true);

        GameObject rewardLabel = TipFrame.transform.Find("rewardLabel").gameObject;
        rewardLabel.SetActive(true);
    }

    public void ChallengeHelpFrame()
    {
        GameObject frame = ChallengeUI.transform.Find("helpFrame").gameObject;
        frame.SetActive(true);
    }

    public void CloseChallengeHelpFrame()
    {
        GameObject frame = ChallengeUI.transform.Find("helpFrame").gameObject;
        frame.SetActive(false);
    }

    public void CloseChallengeGameSuccess()
    {
        // After a successful upload the player returns to the challenge screen; otherwise to the
        // main menu, leaving challenge mode.
        if (RankManager.Instance.IsSuccessUpLoad)
        {
            ReturnToChallengeUI();
        }
        else
        {
            LoadMainMenu();
            RankManager.Instance.ChallengeMode = false;
        }

        ChallengePieceAnim.SetActive(false);//隐藏完成页面的礼花粒子

        // Each finished challenge adds one to the stored piece count.
        DataManager.ChallengePiece++;
    }

    private void ResetChallengeClock()
    {
    }

    //游戏成功(是否上传成功)
    public void ChallengeGameSuccess()
    {
        // Uses the same screen and state as a challenge failure; GameFailDetail sets
        // RankManager.IsGameSuccess to false for failures.
        SetCurrentState(GameState.ChallengeGameOverUI, 0f);
    }

    public void ShowRewardFrame()
    {
        GameObject frame = ChallengeUI.transform.Find("RewardFrame").gameObject;
        frame.SetActive(true);
    }

    public void CloseRewardFrame()
    {
        GameObject frame = ChallengeUI.transform.Find("RewardFrame").gameObject;
        frame.SetActive(false);

        RewardLightAnim.SetActive(false);//隐藏奖励光效动画
    }

    public void ChallengeGetLottery()
    {
        RankManager.Instance.PlayersLottery();
        Debug.Log("ChallengeGetLottery");
    }

    public void ShowLottery()
    {
        Transform lottery = ChallengeUI.transform.Find("RewardFrame");
        lottery = lottery.Find("lottery");
        lottery = lottery.Find("turnTableShow");

        lottery.gameObject.SetActive(true);
    }

    public void ChallengeUnlotteryTip()
    {
        Transform RewardFrame = ChallengeUI.transform.Find("RewardFrame");

        GameObject TipFrame = RewardFrame.Find("TipFrame").gameObject;
        TipFrame.SetActive(true);

        GameObject lotteryLabel = TipFrame.transform.Find("lotteryLabel").gameObject;
        lotteryLabel.SetActive(true);
    }


    //关闭所有的提示文本
    public void CloseRewardTipFrame()
    {
        // Hides the tip frame and both of its labels, whichever one was shown.
        Transform RewardFrame = ChallengeUI.transform.Find("RewardFrame");

        GameObject TipFrame = RewardFrame.Find("TipFrame").gameObject;
        TipFrame.SetActive(false);

        GameObject lotteryLabel = TipFrame.transform.Find("lotteryLabel").gameObject;
        lotteryLabel.SetActive(false);

        GameObject rewardLabel = TipFrame.transform.Find("rewardLabel").gameObject;
        rewardLabel.SetActive(false);
    }

    public void BuyChallengeTimes()
    {
        MoneyPay(2, "BuyChallengeTime", "4", 0);
    }

    public void CloseBuyChallengeTimes()
    {
        GameObject frame = ChallengeUI.transform.Find("BuyChallengeTimes").gameObject;
        frame.SetActive(false);
    }

    public void BuyChallengeTimesSuccess()
    {
        // Each purchase adds three challenge attempts and closes the buy frame.
        DataManager.ChallengeTimes += 3;

        CloseBuyChallengeTimes();
    }

    public void ChallengeSuccessAnim()
    {
        ChallengePieceAnim.SetActive(true);//进入挑战通关页面，显示挑战页面
    }
    #region gotoLottery
    public void GotoLottery()
    {
        Transform lottery = ChallengeUI.transform.Find("RewardFrame");
        lottery = lottery.Find("lottery");
        lottery = lottery.Find("turnTable");

        lottery.gameObject.SetActive(true);
    }
    #endregion

    public void UploadFraction()
    {
        // Uploads RankManager's Fraction plus one.
        RankManager.Instance.UpLoadFraction(RankManager.Instance.Fraction + 1);
    }
}
