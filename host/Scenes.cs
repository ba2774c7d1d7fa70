/*
 * The game's two scenes, built in code as the Unity scene files held them: every object the scripts
 * reach through a public field or by name, with the game's own components on it and the fields set.
 * Art is blank: placeholder renderers, animation clips with a name and a length, audio clips with a
 * name. Register() puts both builders into EngineHost.Scenes, so Application.LoadLevel(Async) builds
 * them (tests do the same); the stand-in holds Awake and OnEnable back until a scene is built, as
 * Unity does when it loads a scene file, so the builders may set fields after AddComponent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public const string Loading = "LoadingGameScence";
        public const string Game = "RandomMap";

        /// <summary>Lets Application.LoadLevel/LoadLevelAsync build the two scenes by name.</summary>
        public static void Register()
        {
            EngineHost.Scenes[Loading] = BuildLoading;
            EngineHost.Scenes[Game] = BuildGame;
        }

        /// <summary>The loading scene: LoadingGameScence sets up a first launch and asks for
        /// RandomMap; LoadingCtrl runs the player model across the screen with the progress.</summary>
        public static void BuildLoading()
        {
            Roots.Clear();
            Obj("Camera").AddComponent<Camera>();
            Obj("LoadingGameScence").AddComponent<LoadingGameScence>();
            LoadingCtrl ctrl = Obj("LoadingCtrl").AddComponent<LoadingCtrl>();
            ctrl.GO_StartPos = At(Obj("StartPos"), -3, 0, 5);
            ctrl.GO_EndPos = At(Obj("EndPos"), 3, 0, 5);
            ctrl.GO_PlayerModel = Model(Obj("PlayerModel"), ("run", 0.8f));
            Obj("LoadingIcon").AddComponent<LoadingAnim>();
        }

        /// <summary>The game scene RandomMap: menu, run, road builder, runner, catchers, screens.</summary>
        public static void BuildGame()
        {
            Roots.Clear();
            SystemControl sys = Obj("SystemControl").AddComponent<SystemControl>();
            AndroidPlugins android = Obj("AndroidPlugins").AddComponent<AndroidPlugins>();
            MusicManager music = Music(sys);

            // cameras and the runner
            Camera mainCamera = At(Obj("Main Camera"), 0, 2, 42, 8, 180).AddComponent<Camera>();
            mainCamera.tag = "MainCamera";
            Camera particleCamera = Obj("ParticleCamera").AddComponent<Camera>();
            GameObject uiRoot = Obj("UI Root");
            Camera uiCamera = Obj("Camera", uiRoot).AddComponent<Camera>();
            GameObject playerGo = At(Obj("Player"), 0, 2, 30);
            playerGo.tag = "PLAYER";
            CharacterController cc = playerGo.AddComponent<CharacterController>();
            cc.center = new Vector3(0, 0.75f, 0);    // feet 0.25 below the origin, as in the slide shape
            cc.height = 2;
            cc.radius = 0.5f;
            playerGo.AddComponent<CharacterMotor>();
            Player player = playerGo.AddComponent<Player>();
            PlayerControl control = playerGo.AddComponent<PlayerControl>();
            playerGo.AddComponent<GestureTriger>();
            GameObject model = Model(Obj("Model", playerGo), ("run", 0.8f), ("jump", 0.9f), ("jump2", 0.9f), ("tang", 1.0f), ("fall", 1.0f));
            GameObject gestures = Obj("GestureObj", playerGo);
            foreach (string hint in new[] { "TurnUp", "TurnDown", "TurnLeft", "TurnRight", "MobileShake" })
                Model(Obj(hint, gestures, false), ("show", 1.0f));
            AimFollowPlayer aim = At(Obj("AimFollowPlayer"), 0, 2.5f, 30).AddComponent<AimFollowPlayer>();
            aim.Player = playerGo.transform;
            aim.PositionFollow = aim.RotationFollow = aim.Smooth = true;
            SmartCamera smart = mainCamera.gameObject.AddComponent<SmartCamera>();
            smart.Target = aim.transform;
            smart.Player = playerGo.transform;
            smart.SystemControlIns = sys;
            smart.MusicManagerIns = music;

            // counters: Statistics3d keeps the numbers, Distance draws them on the fore HUD
            Statistics3d stats = Obj("Statistics").AddComponent<Statistics3d>();
            stats.PlayerIns = player;
            GameObject fore = Obj("Fore");
            stats.ForeCamera = Obj("ForeCamera", fore).AddComponent<Camera>();
            fore.AddComponent<Distance>().Statistics = stats;
            foreach (string tag in new[] { "RUNNUMBERS", "COINNUMBERS" })
            {
                GameObject numbers = Obj(tag == "RUNNUMBERS" ? "RunNumbers" : "CoinNumbers", fore);
                numbers.tag = tag;
                numbers.AddComponent<MeshFilter>();
                numbers.AddComponent<MeshRenderer>();
            }

            // the road: MapUpdate builds it from config.bytes through RoadUnitConfig; Beginner has the tutorial
            GameObject mapGo = Obj("MapUpdate");
            RoadUnitConfig units = mapGo.AddComponent<RoadUnitConfig>();
            MapUpdate map = mapGo.AddComponent<MapUpdate>();
            Beginner beginner = Obj("Beginner", mapGo).AddComponent<Beginner>();
            beginner.Straights = Roads.TutorialStraights();
            foreach (GameObject s in beginner.Straights) s.transform.parent = beginner.transform;
            beginner.Turns = Roads.TutorialTurns;
            beginner.PlayerIns = player;
            units.UnitPrefabs = UnitPrefabs();
            map.SystemControlIns = sys;
            map.PlayerControl = control;
            map.BeginnerCtrl = beginner;
            map.ScenceDiffcultyCfgs = new ScenceCfg[3];
            map.ScenceDiffcultyMeters = new[] { 0, 300, 900 };
            map.ScenceChangeCount = 1;
            map.CleanExpired = true;
            map.RoadUnitLength = map.ShiQiaoWidth = map.MuQiaoWidth = map.ShiTaiWidth = Roads.TurnWidth;
            map.go_RightDirction_ShiQiao = Turn("TurnRoad_ShiQiao", "WANDAO");
            map.go_RightDirction_MuQiao = Turn("TurnRoad_MuQiao", "WANDAO");
            map.go_RightDirction_ShiTai = Turn("TurnRoad_ShiTai", "WANDAO");
            map.go_DoubleDirection_ShiQiao = Turn("SanRoad_ShiQiao", "SAN");
            map.go_DoubleDirection_MuQiao = Turn("SanRoad_MuQiao", "SAN");
            map.go_DoubleDirection_ShiTai = Turn("SanRoad_ShiTai", "SAN");
            // the start area before the first straight (which begins at z 47.5): floor, then the triggers
            GameObject start = Obj("StartScence");
            Box(At(Obj("Floor", start), 0, map.defaultY + Roads.Top - 0.5f, 0), "Untagged", false, Roads.RoadWidth + 4, 1, 95);
            Box(At(Obj("BeginCalculate", start), 0, 0, 45), "BEGINCALCULATE", true, Roads.RoadWidth, 4, 1);
            Box(At(Obj("HideStart", start), 0, 0, 52), "HIDESTART", true, Roads.RoadWidth, 4, 1);
            map.StartScence = start;
            WaterManager water = At(Obj("Water"), 0, -3, 0).AddComponent<WaterManager>();
            water.gameObject.AddComponent<MeshRenderer>();

            // catchers: two pursuers behind the runner (no CATCHER trigger: PlayerCatcher.Init first
            // puts them on the runner, which would end every run at its start)
            GameObject[] catchers = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject go = Obj(i == 0 ? "CatcherLeft" : "CatcherRight");
                PlayerCatcher catcher = go.AddComponent<PlayerCatcher>();
                catcher.SystemControlIns = sys;
                catcher.CurrentAlign = i == 0 ? PlayerLocationAlign.Left : PlayerLocationAlign.Right;
                catcher.GO_Player = playerGo;
                catcher.GO_Model = Model(Obj("Model", go), ("run", 0.8f), ("tang", 1.0f), ("jump", 0.9f));
                catcher.disX = 1;
                catchers[i] = go;
            }

            // game HUD
            GameObject gameUI = Obj("GameUI", uiRoot, false);
            GameUIControl gameControl = gameUI.AddComponent<GameUIControl>();
            gameControl.Distance = Label(gameUI, "Distance");
            gameControl.Coins = Label(gameUI, "Coins");
            gameControl.DragCount = Label(gameUI, "DrugCount");
            gameControl.TaskFinishTips = Popup(gameUI, "TaskFinishTips", "TaskName", gameUI, "HideTaskFinishTips");
            gameControl.TaskName = gameControl.TaskFinishTips.transform.Find("TaskName").GetComponent<UILabel>();
            gameControl.ChallengeMeterCount = Obj("ChallengeMeterCount", gameUI, false);
            gameControl.ChallengeMeter = Label(gameControl.ChallengeMeterCount, "ChallengeMeter");
            HeartsControl heartsControl = Obj("Hearts", gameUI).AddComponent<HeartsControl>();
            heartsControl.hearts = new GameObject[10];
            for (int i = 0; i < 10; i++) heartsControl.hearts[i] = Sprite(heartsControl.gameObject, "Heart" + i).gameObject;
            sys.DaoShu = new[] { Obj("DaoShu1", gameUI, false), Obj("DaoShu2", gameUI, false), Obj("DaoShu3", gameUI, false) };
            GameObject lostHp = Popup(uiRoot, "LostHPAnim", "lostnum", sys.gameObject, "ResetLostHPAnim");
            GameObject starGold = Popup(uiRoot, "StarGoldAnim", "GoldNumbers", sys.gameObject, "ResetGoldAnim");
            CiTieAnim citieAnim = Obj("CiTieAnim", uiRoot, false).AddComponent<CiTieAnim>();
            citieAnim.UI_Camera = uiCamera;
            citieAnim.MainCamera = mainCamera;
            citieAnim.GO_Player = playerGo;
            sys.CiTieEffectAnim = Obj("CiTieEffectAnim", uiRoot, false);
            citieAnim.gameObject.AddComponent<ResetOjbOnDisable>().Object = sys.CiTieEffectAnim;   // the effect ends with the magnet
            PlayerFloorLight dust = Obj("Dust", uiRoot, false).AddComponent<PlayerFloorLight>();
            UISpriteAnimation puff = dust.gameObject.AddComponent<UISpriteAnimation>();
            puff.frames = 8;
            puff.loop = false;   // PlayerFloorLight hides the dust once it stops
            dust.Player = playerGo;
            dust.UI_Camera = uiCamera;
            GameObject redWarning = Obj("RedWarnning", uiRoot, false);
            redWarning.AddComponent<MeshRenderer>();
            redWarning.AddComponent<CatcherWarning>();
            GameObject waitingLight = Obj("WaitingLight", uiRoot, false);
            waitingLight.AddComponent<MeshRenderer>();

            // the runner's fields
            player.BeginnerIns = beginner;
            player.SystemControlCmp = sys;
            player.CiTieAnim = citieAnim.gameObject;
            player.MusicManagerIns = music;
            player.MainCamera = mainCamera;
            player.ParticleCamera = particleCamera;
            player.BaoXiangGoldAnim = Prefab("BaoXiangGoldAnim");
            player.GoldStarAnim = Prefab("GoldStarAnim");
            player.StatisticsGameObject = stats.gameObject;
            player.MapManager = map;
            player.DifficultySpeeds = new[] { 10f, 11f, 12f, 13f, 14f };
            player.DifficultyMeters = new[] { 0, 500, 1500, 3000, 6000 };
            player.AimFollowPlayerIns = aim;
            player.heartsControl = heartsControl;
            player.hearts = heartsControl.hearts;
            player.LostHPAnim = lostHp;
            player.StarGoldAnim = starGold;
            player.GestureObj = gestures;
            player.model = new[] { model };
            control.Model = model;
            control.Dust = dust;
            control.MusicMangerIns = music;
            control.SystemControlCmp = sys;
            control.LookAtPlayerCamera = mainCamera;
            control.TransformCamera = mainCamera;
            control.LeftRightMoveLimit = 1.2f;
            control.SideSpeed = 15;
            control.vSpeed = 1;

            // screens
            sys.MainUI = Obj("MainUI", uiRoot, false);
            sys.GameUI = gameUI;
            sys.ActiveGameForm = PayForm(uiRoot, "ActiveGameForm");
            sys.QueryBuyDragUI = PayForm(uiRoot, "QueryBuyDragUI");
            sys.MoneyTipForm = PayForm(uiRoot, "MoneyTipForm");
            sys.MoneyTipForm_DirectBuy = PayForm(uiRoot, "MoneyTipForm_DirectBuy");
            sys.HelpUI = Obj("HelpUI", uiRoot, false);
            sys.HelpUI.AddComponent<helpUIControl>().gameVersion = Label(sys.HelpUI, "Version");
            TaskScreen(sys, uiRoot, player);
            ChallengeScreens(sys, uiRoot);
            sys.GamePauseUI = Obj("GamePauseUI", uiRoot, false);
            sys.GameFailUI = Obj("GameFailUI", uiRoot, false);
            sys.GameLevelUI = Obj("GameLevelUI", uiRoot, false);
            LevelsUIControl levels = sys.GameLevelUI.AddComponent<LevelsUIControl>();
            levels.GoldStar = Sprite(sys.GameLevelUI, "GoldStar", "GoldStar");
            levels.PlayerLevel = Sprite(sys.GameLevelUI, "PlayerLevel");
            levels.LevelTip = Sprite(sys.GameLevelUI, "LevelTip");
            sys.GiftUI = Obj("GiftUI", uiRoot, false);
            sys.StoreUI = Obj("StoreUI", uiRoot, false);
            StoreControl store = sys.StoreUI.AddComponent<StoreControl>();
            sys.StoreUI.AddComponent<Store>();
            store.musicManager = music;
            store.AndroidPlugin = android;
            store.player = player;
            sys.StoreGold = store.TotalGoldCount = Label(sys.StoreUI, "Gold");
            (UISprite, UILabel, UISprite) Item(string name) =>
                (Sprite(sys.StoreUI, name + "/Level", "LevelBar"), Label(sys.StoreUI, name + "/Cost"), Sprite(sys.StoreUI, name + "/Describe"));
            (store.BloodLevelSprite, store.BloodCost, store.BloodDescribe) = Item("Blood");
            (store.JewelLevelSprite, store.JewelCost, store.JewelDescribe) = Item("Jewel");
            (store.MagnetLevelSprite, store.MagnetCost, store.MagnetDescribe) = Item("Magnet");
            (store.CoinsLevelSprite, store.CoinsCost, store.CoinsDescribe) = Item("Coins");
            sys.QueryReviveUI = Obj("QueryReviveUI", uiRoot, false);
            ReviveForm revive = sys.QueryReviveUI.AddComponent<ReviveForm>();
            revive.DrugCount = Label(sys.QueryReviveUI, "DrugCount");
            revive.ActivateTip = Obj("ActivateTip", sys.QueryReviveUI, false);
            sys.ReviveCountDownNum = Label(sys.QueryReviveUI, "CountDown");
            sys.GameObjectQueryGotoStore = Obj("QueryGotoStoreUI", uiRoot, false);
            sys.GameTip_NewGamerEnd = Tip(uiRoot, "GameTip_NewGamerEnd", uiCamera);
            sys.GameTip_NewRecord = Tip(uiRoot, "GameTip_NewRecord", uiCamera);
            sys.GameTip_DoGood = Obj("GameTip_DoGood", uiRoot, false);
            sys.GoldAnim = starGold;
            sys.LostHPAnim = lostHp;
            sys.RewardLightAnim = Obj("RewardLightAnim", uiRoot, false);
            sys.ChallengePieceAnim = Obj("ChallengePieceAnim", uiRoot, false);

            // SystemControl's other fields
            sys.WaterMgrIns = water;
            sys.NormalCamera = smart;
            sys.GameObjectGoldAnim = sys.GoldAnim;
            sys.Statics3dIns = stats;
            sys.Trans_Player = playerGo.transform;
            sys.GO_AimFollowPlayer = aim.gameObject;
            sys.MusicManagerIns = music;
            sys.MapManager = map;
            sys.AndroidPlugin = android;
            sys.BaoXiang = Box(Prefab("BaoXiang"), "BAOXIANG", true, 1, 1, 1);
            sys.BaoXiang.AddComponent<BaoXiang>();
            sys.CiTie = Box(Prefab("CiTie"), "CITIE", true, 1, 1, 1);
            sys.CiTie.AddComponent<CiTie>();
            sys.CoinMaterial_Yellow = new Material(Shader.Find("Diffuse")) { name = "CoinYellow" };
            sys.CoinMaterial_Blue = new Material(Shader.Find("Diffuse")) { name = "CoinBlue" };
            sys.CoinMaterial_Red = new Material(Shader.Find("Diffuse")) { name = "CoinRed" };
            sys.CatcherLeft = catchers[0];
            sys.CatcherRight = catchers[1];
            sys.StartScence = start;
            sys.waitingLight = waitingLight;
            sys.RedWarnning = redWarning;
            MenuButtons(sys, uiRoot);
        }

        /// <summary>The 3D menu buttons, driven by MenuEvent: a touch carries the CLICK pointer in front
        /// of MenuCamera (far from the roads) into the button's trigger, and the release clicks it.
        /// Each sits at a screen corner, clear of the swipes that start at the centre; the start menu
        /// lies in the start scenery, shown in the menu and hidden once the run passes HIDESTART.</summary>
        static void MenuButtons(SystemControl sys, GameObject uiRoot)
        {
            Camera camera = At(Obj("MenuCamera"), 0, 500, 0).AddComponent<Camera>();
            GameObject pointer = At(Obj("MenuPointer"), 0, 500, 0);
            pointer.tag = "CLICK";
            pointer.AddComponent<CharacterController>();
            pointer.AddComponent<MenuEvent>().MenuCamera = camera;
            Menu menu = Obj("Menu3D", sys.StartScence).AddComponent<Menu>();
            menu.JuanZhuBackLight = Model(Obj("JuanZhuBackLight", menu.gameObject), ("JuanZhuBackLight", 0.5f), ("JuanZhuBackLightHide", 0.5f));
            void MenuButton(GameObject parent, string tag, float x, float y)
            {
                GameObject go = Box(Obj(tag, parent), tag, true, 1, 1, 1);
                go.transform.position = camera.ScreenToWorldPoint(new Vector3(x, y, 10));
                go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
                Button button = go.AddComponent<Button>();
                button.SystemControlIns = sys;
                button.Menu = menu;
            }
            MenuButton(menu.gameObject, "BTNSTART", 60, 60);
            MenuButton(sys.GameUI, "BTNPAUSE", 740, 420);
            MenuButton(sys.GamePauseUI, "BTNRETURNGAME", 60, 420);
            MenuButton(sys.GameFailUI, "BTNMAINMENU", 60, 60);
            MenuButton(sys.GameFailUI, "BTNNEWGAME", 740, 60);
        }

        /// <summary>MusicManager with its named clips; the background clips are long.</summary>
        static MusicManager Music(SystemControl sys)
        {
            MusicManager m = Obj("MusicManager").AddComponent<MusicManager>();
            m.SystemControlIns = sys;
            m.AudioCount = 8;
            m.Audio_Run = Sound("run", 0.3f);
            m.Audio_Runs = new[] { Sound("run1", 0.3f), Sound("run2", 0.3f), Sound("run3", 0.3f) };
            m.Audio_Golds = new[] { Sound("gold1", 0.3f), Sound("gold2", 0.3f), Sound("gold3", 0.3f) };
            m.Audio_CiTie = Sound("citie", 2);
            m.Audio_Jump = Sound("jump", 0.5f);
            m.Audio_Slide = Sound("slide", 0.5f);
            m.Audio_RenWuJianJiao = Sound("scream", 1);
            m.Audio_FallInWater = Sound("fallinwater", 1);
            m.Audio_DaoJiShi = Sound("countdown", 0.5f);
            m.Audio_DaoJiShiZero = Sound("countdownzero", 0.5f);
            m.Audio_ButtonClick = Sound("click", 0.2f);
            m.Audio_BeginnerComplete = Sound("beginnercomplete", 1);
            m.Audio_BaiBaoXiang = Sound("baoxiang", 1);
            m.Audio_Congratulation = Sound("congratulation", 1);
            m.Audio_BuyItemSuccess = Sound("buysuccess", 0.5f);
            m.Audio_BuyItemFalse = Sound("buyfalse", 0.5f);
            m.Audio_StoreBtnClick = Sound("storeclick", 0.2f);
            m.Audio_MainMenu = Sound("menu", 120);
            m.Audio_BackgroundSound = Sound("game", 120);
            return m;
        }

        /// <summary>The task and achievement screen: four task rows (TaskandAchManager adds the
        /// day's Task_* component to each) and eleven achievement rows with their Achievement_*.</summary>
        static void TaskScreen(SystemControl sys, GameObject uiRoot, Player player)
        {
            sys.TaskUI = Obj("TaskUI", uiRoot, false);
            Sprite(sys.TaskUI, "ShowTaskAnim").gameObject.AddComponent<UITweener>();          // the tabs, tweened by SystemControl
            Sprite(sys.TaskUI, "ShowAchievementAnim").gameObject.AddComponent<UITweener>();
            sys.TaskContainer = Obj("TaskContainer", sys.TaskUI);
            sys.AchievementContainer = Obj("AchievementContainer", sys.TaskUI, false);
            TaskLoad tasks = sys.TaskContainer.AddComponent<TaskLoad>();
            tasks.player = player;
            tasks.TaskInstance = new GameObject[4];
            for (int i = 0; i < 4; i++) tasks.TaskInstance[i] = TaskRow(sys.TaskContainer, "Task" + (i + 1));
            AchievementLoad achievements = sys.AchievementContainer.AddComponent<AchievementLoad>();
            achievements.player = player;
            achievements.AchievementInstance = new GameObject[11];
            TaskandAchManager manager = Obj("TaskandAchManager").AddComponent<TaskandAchManager>();
            manager.player = player;
            manager.TaskList = tasks.TaskInstance;
            manager.AchievementList = new TaskMsgBase[11];
            for (int i = 0; i < 11; i++)
            {
                GameObject row = TaskRow(sys.AchievementContainer, "Achievement" + (i + 1));
                achievements.AchievementInstance[i] = row;
                manager.AchievementList[i] = (TaskMsgBase)row.AddComponent("Achievement_" + (i + 1));
            }
            tasks.DrugImg = achievements.DrugImg = Prefab("DrugImg");
            tasks.DrugImg.AddComponent<UISprite>().spriteName = "Drug";
            tasks.GoldImg = achievements.GoldImg = Prefab("GoldImg");
            tasks.GoldImg.AddComponent<UISprite>().spriteName = "Gold";
        }

        /// <summary>One list row: TaskMsg (its GetRewardButton sends GetReward to it) and the
        /// labels TaskLoad/AchievementLoad fill.</summary>
        static GameObject TaskRow(GameObject parent, string name)
        {
            GameObject row = Obj(name, parent);
            row.AddComponent<TaskMsg>();
            Label(row, "TaskName");
            Obj("GetRewardButton", row).AddComponent<UIButton>();
            Sprite(row, "UnFinish", "UnFinish");
            Label(row, "x/rewardnums");
            Label(row, "per/targetCount");
            Label(row, "per/currentCount");
            return row;
        }

        /// <summary>The challenge screens. RankManager posts to the server; ChallengeUIManger (on
        /// PostFrame, which stays active so answers are read with the challenge screen closed, as
        /// for the score upload after a run) handles the answers and shows PostFrame/MsgTipFrame.
        /// Buttons carry ChallengeClickMethod, so a hidden or disabled one cannot be tapped.</summary>
        static void ChallengeScreens(SystemControl sys, GameObject uiRoot)
        {
            Obj("RankManager").AddComponent<RankManager>();
            GameObject ui = sys.ChallengeUI = Obj("ChallengeUI", uiRoot, false);
            ui.AddComponent<ChallengeClickMethod>();
            ChallengeUI_Controller controller = ui.AddComponent<ChallengeUI_Controller>();
            GameObject top = Obj("ChallengeTop", ui);
            Label(top, "myOrder");
            Label(top, "ChallengeClock");
            Label(top, "ChallengeTimes");
            GameObject players = Obj("PlayersContainer", ui, false);
            GameObject node = Prefab("PlayersNode");    // a row: rank, name, "N米", challenge button
            Label(node, "Ranking");
            Label(node, "PlayerName");
            Label(node, "Score");
            Button(node, "ChallengeBtn", "挑战");
            players.AddComponent<PlayersData_Load>().PlayersNode = node;
            GameObject input = Obj("InputFrame", ui, false);
            Label(input, "Title", "请输入昵称");
            Obj("NameInput", input).AddComponent<UIInput>();
            GameObject success = Obj("CreateIdSuccesslFrame", ui, false);
            Label(success, "Label", "创建成功");
            controller.InputFrame = input;
            controller.SuccessFrame = success;
            controller.PlayersContainer = players;
            controller.ChallengeTop = top;
            Label(Obj("BuyChallengeTimes", ui, false), "Label", "今日挑战次数已用完, 购买3次挑战机会");
            Label(Obj("helpFrame", ui, false), "Label", "挑战排名在你之前的玩家, 超越他的成绩");

            GameObject rewardFrame = Obj("RewardFrame", ui, false);
            Reward_Control reward = rewardFrame.AddComponent<Reward_Control>();
            reward.RewardBtn = Button(rewardFrame, "reward/rewardBtn", "领取奖励").gameObject;
            reward.UnRewardBtn = Button(rewardFrame, "reward/unRewardBtn", "领取奖励(灰)").gameObject;
            reward.LotteryBtn = Button(rewardFrame, "lottery/lotteryBtn", "抽奖").gameObject;
            reward.UnLotteryBtn = Button(rewardFrame, "lottery/unLotteryBtn", "抽奖(灰)").gameObject;
            reward.surplusTime = Label(rewardFrame, "surplusTime");
            reward.challengePiece = Label(rewardFrame, "challengePiece");
            reward.UnLotteryTips = Label(rewardFrame, "lottery/UnLotteryTips", "集齐5个挑战碎片可以抽奖").gameObject;
            GameObject tableShow = Obj("lottery/turnTableShow", rewardFrame, false);
            reward.GoLotteryBtn = Button(tableShow, "GoLotteryBtn", "开始抽奖");
            GameObject tip = Obj("TipFrame", rewardFrame, false);
            Label(Obj("rewardLabel", tip, false), null, "暂无奖励可以领取");
            Label(Obj("lotteryLabel", tip, false), null, "挑战碎片不足5个");
            // the wheel spins 3 s when shown; the clip's end event stops it on the prize
            GameObject wheel = Model(Obj("lottery/turnTable", rewardFrame, false), ("spin", 3f));
            wheel.animation.clip.AddEvent(new AnimationEvent { time = 3f, functionName = "ShowRewardLight" });
            TurnTableControl table = wheel.AddComponent<TurnTableControl>();
            table.rewardIphoneAnim = Obj("IphoneAnim", wheel, false);
            table.rewardMobilePowerAnim = Obj("MobilePowerAnim", wheel, false);
            table.rewardPillowAnim = Obj("PillowAnim", wheel, false);
            table.rewardTelFareAnim = Obj("TelFareAnim", wheel, false);
            table.reward500GoldAnim = Obj("GoldAnim", wheel, false);
            table.reward3DrugAnim = Obj("DrugAnim", wheel, false);
            table.rewardLight = Obj("rewardLight", wheel, false);
            table.TipFrame = Obj("lottery/prizeTip", rewardFrame, false);
            Label(table.TipFrame, "Label");
            table.TableShow = tableShow;

            sys.ChallengeGameOverUI = Obj("ChallengeGameOverUI", uiRoot, false);
            sys.ChallengeGameOverUI.AddComponent<ChallengeClickMethod>();
            ChallengeGameOverUI_Control over = sys.ChallengeGameOverUI.AddComponent<ChallengeGameOverUI_Control>();
            over.gameSuccess = Obj("gameSuccess", sys.ChallengeGameOverUI, false);
            Label(over.gameSuccess, "Label", "挑战成功");
            over.gameFail = Obj("gameFail", sys.ChallengeGameOverUI, false);
            Label(over.gameFail, "Label", "挑战失败");
            over.particles = Prefab("SuccessParticles");

            sys.PostFrame = Obj("PostFrame", uiRoot);
            sys.PostFrame.AddComponent<ChallengeClickMethod>();
            ChallengeUIManger manager = sys.PostFrame.AddComponent<ChallengeUIManger>();
            manager.SuccessFrame = success;
            manager.PlayersContainer = players;
            manager.ChallengeTop = top;
            manager.WaitAnim = Obj("WaitAnim", sys.PostFrame, false);
            Label(manager.WaitAnim, "Label");
            manager.MsgTipFrame = Obj("MsgTipFrame", sys.PostFrame, false);
            Label(manager.MsgTipFrame, "Label");
            manager.ReUploadBtn = Button(over.gameSuccess, "ReUploadBtn", "重新上传").gameObject;
            manager.ReUploadBtn.SetActive(false);
            manager.Timing = Obj("Timing", manager.WaitAnim, false);
            Label(manager.Timing, null);
        }

        /// <summary>An NGUI button with its caption, whose clicks ChallengeClickMethod (on the
        /// button) hands on.</summary>
        static UIButton Button(GameObject parent, string path, string caption)
        {
            GameObject go = Label(parent, path, caption).gameObject;
            go.AddComponent<ChallengeClickMethod>();
            return go.AddComponent<UIButton>();
        }

        /// <summary>A tip that GoodTip fades in and out, then hides (its picture starts transparent).</summary>
        static GameObject Tip(GameObject uiRoot, string name, Camera uiCamera)
        {
            GameObject go = Obj(name, uiRoot, false);
            GoodTip tip = go.AddComponent<GoodTip>();
            tip.LookAtCamera = uiCamera;
            tip.goodTip = Obj("Picture", go);
            tip.goodTip.AddComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0);
            return go;
        }

        /// <summary>A popup ("+N", "-N", a finished task): its label, and a tween that, when done, sends
        /// `finished` to the receiver (which hides it); ResetTweenOnDisable rewinds it for the next time.</summary>
        static GameObject Popup(GameObject parent, string name, string label, GameObject receiver, string finished)
        {
            GameObject go = Obj(name, parent, false);
            Label(go, label);
            UITweener tween = go.AddComponent<UITweener>();
            tween.eventReceiver = receiver;
            tween.callWhenFinished = finished;
            go.AddComponent<ResetTweenOnDisable>();
            return go;
        }

        /// <summary>A pay form with the three operators' notes, which OperatorsChoose switches.</summary>
        static GameObject PayForm(GameObject uiRoot, string name)
        {
            GameObject form = Obj(name, uiRoot, false);
            OperatorsChoose choose = form.AddComponent<OperatorsChoose>();
            choose.chinaMobile = Obj("chinaMobile", form, false);
            choose.chinaUnicom = Obj("chinaUnicom", form, false);
            choose.chinaTelecom = Obj("chinaTelecom", form, false);
            return form;
        }

        /// <summary>One blank piece per RoadUnitType, indexed by it, as RoadUnitConfig takes them
        /// from the pool; the Coin piece carries Coin and its Model child.</summary>
        static GameObject[] UnitPrefabs()
        {
            var types = (RoadUnitType[])System.Enum.GetValues(typeof(RoadUnitType));
            GameObject[] units = new GameObject[types.Length];
            foreach (RoadUnitType type in types)
            {
                GameObject go = Prefab(type.ToString());
                go.AddComponent<MeshRenderer>();
                if (type == RoadUnitType.Coin)
                {
                    Coin coin = go.AddComponent<Coin>();
                    coin.Model = Obj("Model", go);
                    coin.Model.AddComponent<MeshRenderer>();
                }
                units[(int)type] = go;
            }
            return units;
        }

        /// <summary>A junction square (right turn WANDAO or T-junction SAN): floor, and the
        /// DIRECTION trigger whose centre is the lane centre of both roads leaving it.</summary>
        static GameObject Turn(string name, string tag)
        {
            GameObject go = Prefab(name);
            go.tag = tag;
            go.AddComponent<RoadTurnNode>();
            Box(At(Obj("Floor", go), 0, Roads.Top - 0.5f, 0), "Untagged", false, Roads.TurnWidth, 1, Roads.TurnWidth);
            Box(At(Obj("Direction", go), 0, 5, 0), "DIRECTION", true, Roads.TurnWidth, 4, Roads.TurnWidth);
            return go;
        }

        // ---- small builders ----

        /// <summary>The scene's root objects made by the last build (Program finds inactive objects through them).</summary>
        public static readonly List<GameObject> Roots = new List<GameObject>();

        /// <summary>The object at `path` under `parent` (a new root when null), made with any
        /// missing step; a new leaf is left inactive when `active` is false.</summary>
        static GameObject Obj(string path, GameObject parent = null, bool active = true)
        {
            string[] names = path.Split('/');
            GameObject go = parent;
            for (int i = 0; i < names.Length; i++)
            {
                Transform found = go != null ? go.transform.Find(names[i]) : null;
                if (found != null) { go = found.gameObject; continue; }
                GameObject made = new GameObject(names[i]);
                if (go != null) made.transform.parent = go.transform;
                else Roots.Add(made);
                if (!active && i == names.Length - 1) made.SetActive(false);
                go = made;
            }
            return go;
        }

        /// <summary>A prefab: outside the scene, live only in the copies Instantiate makes.</summary>
        static GameObject Prefab(string name)
        {
            return EngineHost.NewPrefab(name);
        }

        static GameObject At(GameObject go, float x, float y, float z, float pitch = 0, float yaw = 0)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            go.transform.localEulerAngles = new Vector3(pitch, yaw, 0);
            return go;
        }

        /// <summary>A BoxCollider of the object's scale (unit box), a trigger or a solid.</summary>
        static GameObject Box(GameObject go, string tag, bool trigger, float sx, float sy, float sz)
        {
            go.tag = tag;
            go.transform.localScale = new Vector3(sx, sy, sz);
            go.AddComponent<BoxCollider>().isTrigger = trigger;
            return go;
        }

        /// <summary>A UILabel on the object at `path` under `parent` (on `parent` itself when null).</summary>
        static UILabel Label(GameObject parent, string path, string text = "")
        {
            UILabel label = (path == null ? parent : Obj(path, parent)).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        static UISprite Sprite(GameObject parent, string path, string name = "")
        {
            UISprite sprite = Obj(path, parent).AddComponent<UISprite>();
            sprite.spriteName = name;
            return sprite;
        }

        /// <summary>A blank model with a renderer and an Animation holding the named clips.</summary>
        static GameObject Model(GameObject go, params (string name, float length)[] clips)
        {
            go.AddComponent<MeshRenderer>();
            Animation animation = go.AddComponent<Animation>();
            foreach (var clip in clips) animation.AddClip(new AnimationClip(clip.name, clip.length), clip.name);
            return go;
        }

        static AudioClip Sound(string name, float length)
        {
            return new AudioClip(name, length);
        }
    }
}
