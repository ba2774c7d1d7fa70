/*
 * The start: plays the Unity player's part. It loads the loading scene (which loads RandomMap), runs
 * the frame loop at the stand-in's fixed step, and reads typed commands from standard input, one a
 * line: wait S, tap OBJECT METHOD [ARGOBJECT], type OBJECT TEXT, swipe up|down|left|right, touch X Y, tilt X,
 * key escape, show, quit. Game time moves only through commands (wait, swipe, key), so a session is
 * repeatable. `make-config PATH` writes the road layouts with the game's ConfigManager instead.
 * `--past-tutorial` ends the tutorial in the profile (DataManager.BeginnerEnd) before RandomMap loads.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "make-config")
            {
                Roads.MakeConfig(args[1]);
                return 0;
            }
            Start(args.Contains("--past-tutorial"));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Command(line.Trim())) break;
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }

        /// <summary>Builds the loading scene and runs until RandomMap is up and the challenge
        /// server's answer to the launch's reward check is handled (at most 30 s).</summary>
        public static void Start(bool pastTutorial)
        {
            Scenes.Register();
            EngineHost.LoadLevel(Scenes.Loading);
            if (pastTutorial) DataManager.GetInstance().BeginnerEnd();
            for (float t = 0; t < 30 && (Application.loadedLevelName != Scenes.Game || SystemControl.Instance == null || MapUpdate.Instance == null
                || RankManager.Instance.postState != RankManager.PostState.Empty); t += EngineHost.FrameTime)
                EngineHost.Frame();
            EngineHost.Frame();
        }

        /// <summary>Runs one typed command; false on quit.</summary>
        public static bool Command(string line)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            switch (w[0])
            {
                case "wait": EngineHost.Run(Number(w[1])); break;
                case "tap": Tap(Find(w[1]), w[2], w.Length > 3 ? Find(w[3]) : null); break;
                case "type": Find(w[1]).GetComponent<UIInput>().value = w.Length > 2 ? line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries)[2] : ""; break;
                case "swipe": Swipe(w[1]); break;
                case "touch": Press(new Vector2(Number(w[1]), Number(w[2]))); break;
                case "tilt": EngineHost.SetAcceleration(new Vector3(Number(w[1]), 0, 0)); break;
                case "key": Key(w[1]); break;
                case "show": Console.Write(Show()); break;
                case "quit": EngineHost.Quit(); return false;
                default: Console.WriteLine("error: unknown command " + w[0]); break;
            }
            return true;
        }

        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>The billing's answer and the handlers that only it calls: a purchase passes on a paid answer alone.</summary>
        static readonly string[] BillingOnly = { "billingPointCB", "ActiveGameSucess", "BuyGoldSuccess", "BuyDragSucess", "BuyChallengeTimesSuccess" };

        /// <summary>What an NGUI button does: SendMessage to the target, with the argument object's
        /// UIInput or UILabel when one is named.</summary>
        static void Tap(GameObject target, string method, GameObject arg)
        {
            if (BillingOnly.Contains(method)) throw new ArgumentException(method + " answers a purchase; only the billing calls it");
            if (!target.activeInHierarchy) throw new ArgumentException(target.name + " is not active");
            if (target.GetComponent<UIButton>() is UIButton button && !button.isEnabled) throw new ArgumentException(target.name + " is disabled");
            if (arg == null) target.SendMessage(method, SendMessageOptions.RequireReceiver);
            else target.SendMessage(method, (object)arg.GetComponent<UIInput>() ?? arg.GetComponent<UILabel>(), SendMessageOptions.RequireReceiver);
        }

        /// <summary>A scene object by path ("UI Root/StoreUI/Gold") or by name, inactive ones of
        /// the built scene included; "NAME#N" is the Nth object of that name (list rows).</summary>
        public static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n))
                return Scenes.Roots.Where(r => r != null).SelectMany(r => r.GetComponentsInChildren<Transform>(true))
                    .Where(t => t.name == name.Substring(0, hash)).Skip(n - 1).FirstOrDefault()?.gameObject ?? throw new ArgumentException("no object " + name);
            string[] path = name.Split('/', 2);
            foreach (GameObject root in Scenes.Roots)
            {
                if (root == null) continue;
                Transform t = root.name == path[0] ? (path.Length > 1 ? root.transform.Find(path[1]) : root.transform) : null;
                if (path.Length == 1 && t == null) t = Below(root.transform, name);
                if (t != null) return t.gameObject;
            }
            return GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
        }

        static Transform Below(Transform t, string name)
        {
            foreach (Transform child in t)
            {
                Transform found = child.name == name ? child : Below(child, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A finger drawn 120 pixels across the screen over four frames, as Gesture reads it.</summary>
        static void Swipe(string dir)
        {
            Vector2 step = dir == "up" ? new Vector2(0, 40) : dir == "down" ? new Vector2(0, -40)
                : dir == "left" ? new Vector2(-40, 0) : dir == "right" ? new Vector2(40, 0)
                : throw new ArgumentException("swipe up|down|left|right");
            Vector2 at = new Vector2(400, 240);
            Touch(TouchPhase.Began, at);
            for (int i = 1; i <= 3; i++) Touch(TouchPhase.Moved, at + step * i);
            Touch(TouchPhase.Ended, at + step * 3);
        }

        /// <summary>One finger down at a pixel for a frame and lifted the next (the 3D buttons).</summary>
        static void Press(Vector2 at)
        {
            Touch(TouchPhase.Began, at);
            Touch(TouchPhase.Ended, at);
        }

        static void Touch(TouchPhase phase, Vector2 position)
        {
            EngineHost.SetTouches(new Touch { fingerId = 0, phase = phase, position = position });
            EngineHost.Frame();
        }

        static void Key(string key)
        {
            if (key != "escape") throw new ArgumentException("key escape");
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Frame();
        }

        /// <summary>The state, the open screens, the counters, the music and the open screens' labels,
        /// inputs, named sprites and buttons.</summary>
        public static string Show()
        {
            var o = new System.Text.StringBuilder();
            SystemControl sys = SystemControl.Instance;
            if (sys == null) return "state: loading\n";
            string[] screens = { "MainUI", "GameUI", "ActiveGameForm", "HelpUI", "TaskUI", "ChallengeUI", "ChallengeGameOverUI",
                "PostFrame", "GamePauseUI", "GameFailUI", "GameLevelUI", "GiftUI", "StoreUI", "QueryReviveUI", "QueryBuyDragUI",
                "MoneyTipForm", "MoneyTipForm_DirectBuy", "GameObjectQueryGotoStore", "GameTip_NewGamerEnd", "GameTip_NewRecord",
                "GameTip_DoGood", "RedWarnning", "GoldAnim", "LostHPAnim", "CiTieEffectAnim" };
            var open = screens.Select(f => (GameObject)typeof(SystemControl).GetField(f).GetValue(sys)).Where(g => g != null && g.activeInHierarchy).ToList();
            Player player = sys.Trans_Player.GetComponent<Player>();
            o.AppendLine("state: " + sys.CurrentState);
            o.AppendLine("screens: " + string.Join(" ", open.Select(g => g.name)));
            o.AppendLine(string.Format(CultureInfo.InvariantCulture, "distance: {0}  score: {1}  gold: {2}  total gold: {3}  drugs: {4}  hearts: {5}",
                sys.Statics3dIns.CurrentMeter, sys.Statics3dIns.CurrentScore, sys.Statics3dIns.CurrentGoldCount,
                DataManager.TotalGoldCount, DataManager.DrugCount, player.BloodNum));
            o.AppendLine("music: " + Music());
            o.AppendLine(Effects(sys));
            Transform t = sys.Trans_Player;
            PlayerControl control = t.GetComponent<PlayerControl>();
            o.AppendLine(string.Format(CultureInfo.InvariantCulture, "runner: {0} at ({1:0.00}, {2:0.00}, {3:0.00}) heading {4:0} anim {5} {6}{7}  catchers: {8}",
                t.gameObject.activeSelf ? "on" : "off", t.position.x, t.position.y, t.position.z, t.eulerAngles.y,
                control.GetCurrentAnimName(), t.GetComponent<CharacterMotor>().grounded ? "grounded" : "in air", player.enableDirection ? "  at junction:" + Ways() : "",
                sys.CatcherLeft.activeSelf ? "on" : "off"));
            string ahead = Ahead(t);
            if (ahead != null) o.AppendLine("ahead: " + ahead);
            foreach (Transform hint in player.GestureObj.transform)
                if (hint.gameObject.activeSelf) o.AppendLine("tutorial hint: " + hint.name);
            MapUpdate map = MapUpdate.Instance;
            if (map != null && map.go_NextTurn != null)
                o.AppendLine(string.Format(CultureInfo.InvariantCulture, "road: {0} (layout {1})  next junction at ({2:0.0}, {3:0.0})  passed roads not yet pooled: {4}",
                    map.CurrentScenceType, map.ScenceDiffcultyCurrentIndex, map.go_NextTurn.transform.position.x, map.go_NextTurn.transform.position.z, map.go_ExpiredRoads.Count));
            foreach (GameObject screen in open)
            {
                foreach (UILabel label in screen.GetComponentsInChildren<UILabel>())
                    o.AppendLine("label " + Path(label.transform, screen.transform) + ": " + label.text);
                foreach (UIInput input in screen.GetComponentsInChildren<UIInput>())
                    o.AppendLine("input " + Path(input.transform, screen.transform) + ": " + input.value);
                foreach (UISprite sprite in screen.GetComponentsInChildren<UISprite>())
                    if (sprite.spriteName != "") o.AppendLine("sprite " + Path(sprite.transform, screen.transform) + ": " + sprite.spriteName + " width " + sprite.width);
                foreach (UIButton button in screen.GetComponentsInChildren<UIButton>())
                    o.AppendLine("button " + Path(button.transform, screen.transform) + ": " + (button.isEnabled ? "enabled" : "disabled"));
            }
            return o.ToString();
        }

        /// <summary>The 3D counters as Distance drew them (each quad's digit read back from the
        /// atlas), the magnet's time left, the countdown digit and a shaking camera.</summary>
        static string Effects(SystemControl sys)
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            Distance fore = GameObject.Find("Fore").GetComponent<Distance>();
            Rect[] atlas = (Rect[])typeof(Distance).GetField("mImgsDatas", flags).GetValue(fore);
            string Digits(string tag)
            {
                Vector2[] uv = GameObject.FindGameObjectWithTag(tag).GetComponent<MeshFilter>().mesh.uv;
                string d = string.Concat(Enumerable.Range(0, uv.Length / 4).Select(q => Array.FindIndex(atlas, r => r.x == uv[q * 4].x)));
                return d == "" ? "none" : d;
            }
            string s = "fore: distance " + Digits("RUNNUMBERS") + "  gold " + Digits("COINNUMBERS");
            if (sys.Trans_Player.GetComponent<Player>().CiTieAnim.activeSelf) s += string.Format(CultureInfo.InvariantCulture, "  magnet: {0:0.0} s left", Player.CiTieTime);
            int count = Array.FindIndex(sys.DaoShu, d => d.activeSelf);
            if (count >= 0) s += "  countdown: " + (count + 1);
            if (sys.CurrentState == GameState.Normal && (float)typeof(SmartCamera).GetField("ShakeTime", flags).GetValue(sys.NormalCamera) > 0) s += "  camera shaking";
            return s;
        }

        /// <summary>The nearest hazard in the runner's lane within 20 m, as a player sees it coming.</summary>
        static string Ahead(Transform runner)
        {
            Vector3 forward = runner.TransformDirection(Vector3.forward), side = runner.TransformDirection(Vector3.right);
            var near = UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>()
                .Where(b => b.isTrigger && (b.tag == "BARRIER" || b.tag == "SMALLBARRIER" || b.tag == "WATER" || b.tag.StartsWith("GF_")))
                .Select(b => (b.tag, along: Vector3.Dot(b.transform.position - runner.position, forward),
                    off: Math.Abs(Vector3.Dot(b.transform.position - runner.position, side)) - b.transform.lossyScale.x / 2))
                .Where(h => h.along > 0 && h.along < 20 && h.off < 0.5f).OrderBy(h => h.along).FirstOrDefault();
            return near.tag == null ? null : string.Format(CultureInfo.InvariantCulture, "{0} in {1:0.0} m", near.tag, near.along);
        }

        /// <summary>Which ways the junction ahead lets the runner turn.</summary>
        static string Ways()
        {
            MapUpdate map = MapUpdate.Instance;
            return (map.go_NexeLeftRoad != null ? " left" : "") + (map.go_NextRightRoad != null ? " right" : "");
        }

        /// <summary>The background track (MusicManager keeps its source private) and whether it is muted.</summary>
        static string Music()
        {
            MusicManager m = MusicManager.Instance;
            if (m == null) return "none";
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            AudioSource source = (AudioSource)typeof(MusicManager).GetField("AudioSource_Background", flags).GetValue(m);
            bool enabled = (bool)typeof(MusicManager).GetField("musicEnable", flags).GetValue(m);
            string track = source != null && source.isPlaying && source.clip != null ? source.clip.name + " playing" : "none playing";
            return track + ((!enabled || (source != null && source.mute)) ? ", muted" : ", not muted");
        }

        static string Path(Transform t, Transform top)
        {
            string path = t.name;
            for (Transform p = t.parent; t != top && p != null; t = p, p = p.parent) path = p.name + "/" + path;
            return path;
        }
    }
}
