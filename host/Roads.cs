/*
 * The road layouts, built in code as the level designer's scene would hold them: template straights
 * (a Straight with its typed piece lists, coins, revive points and item positions) under three
 * ScenceCfg layouts. `make-config PATH` hands them to the game's own ConfigManager, which writes
 * Resources/config.bytes; the tutorial straights that the game scene gives to Beginner are built
 * here the same way. Coordinates are local to a straight, which MapUpdate places at y = -5 with its
 * length along local z; the floor surface is at local 4.12 (world -0.88), where the runner's
 * origin rests at world -0.63.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static class Roads
    {
        public const int TurnWidth = 8;        // junction square, = MapUpdate.*Width
        public const float RoadWidth = 4f;     // runner's band is 2 x 1.2 around the centre line
        public const float Top = 4.12f;        // floor surface
        const float RunY = Top + 0.25f;        // runner's origin when grounded

        /// <summary>The pieces one scenery type is made of: floor, two hazards that cost a heart,
        /// a broken edge that drowns, and a decoration.</summary>
        class Kit
        {
            public RoadUnitType Floor, HitA, HitB, Gap, Deco;
            public string HitATag, HitBTag, GapTag;
        }

        static readonly Dictionary<ScenceType, Kit> Kits = new Dictionary<ScenceType, Kit>
        {
            { ScenceType.ShiQiao, new Kit { Floor = RoadUnitType.ShiQiao_Normals,
                HitA = RoadUnitType.ShiQiao_ShiZhuTiao, HitATag = "GF_SHIQIAOTIAO",
                HitB = RoadUnitType.ShiQiao_ShiZhuHua, HitBTag = "GF_SHIQIAOHUA",
                Gap = RoadUnitType.ShiQiao_DuanCen, GapTag = "GF_SHIQIAODUANCEN", Deco = RoadUnitType.ZhuangShi_DengLong } },
            { ScenceType.MuQiao, new Kit { Floor = RoadUnitType.MuQiao_Normals,
                HitA = RoadUnitType.MuQiao_BanChe, HitATag = "GF_MUQIAOBANCHE",
                HitB = RoadUnitType.MuQiao_ShuiChe, HitBTag = "GF_MUQIAOSHUICHE",
                Gap = RoadUnitType.MuQiao_DuanCen, GapTag = "GF_MUQIAODUANCEN", Deco = RoadUnitType.ZhuangShi_ShuZhuang } },
            { ScenceType.ShiTai, new Kit { Floor = RoadUnitType.ShiTai_Normal,
                HitA = RoadUnitType.ShiTai_ZhuZi, HitATag = "GF_SHITAIZHUZI",
                HitB = RoadUnitType.ZhuangShi_ZhuZi, HitBTag = "SMALLBARRIER",
                Gap = RoadUnitType.ShiTai_DuanCen, GapTag = "GF_SHITAIDUANCEN", Deco = RoadUnitType.ZhuangShi_DengTa } },
        };

        /// <summary>Builds the three layouts and writes them with the game's ConfigManager.</summary>
        public static void MakeConfig(string path)
        {
            ConfigManager manager = ConfigManager.GetInstance();
            manager.TransferGOConfigToLogicalConfig(Layouts());
            manager.SaveFilePath = path;
            manager.Save();
        }

        /// <summary>A root holding three ScenceCfg layouts, easy to hard (MapUpdate switches at
        /// its ScenceDiffcultyMeters); a T-junction's harder road (the *_T1) is one level up. Level 0
        /// keeps the centre line clear; level 1 adds a small barrier to jump (it costs a heart);
        /// level 2 adds a bar to slide under and a break in the floor over water (both end the run).
        /// Obstacles lie ahead of the revive points, with room to react.</summary>
        public static GameObject Layouts()
        {
            GameObject root = new GameObject("Layouts");
            for (int level = 0; level < 3; level++)
            {
                GameObject go = new GameObject("Layout" + level);
                go.transform.parent = root.transform;
                ScenceCfg cfg = go.AddComponent<ScenceCfg>();
                int hard = Mathf.Min(level + 1, 2);
                cfg.EnableShiQiao = cfg.EnableMuQiao = cfg.EnableShiTai = true;
                cfg.ShiQiaoRoads = new[] { Road(ScenceType.ShiQiao, ScenceType.ShiQiao, 60, level),
                    Road(ScenceType.ShiQiao, ScenceType.ShiQiao, 80, level, level > 0 ? StraightUsage.Z : StraightUsage.None) };
                cfg.MuQiaoRoads = new[] { Road(ScenceType.MuQiao, ScenceType.MuQiao, 60, level), Road(ScenceType.MuQiao, ScenceType.MuQiao, 70, level) };
                cfg.ShiTaiRoads = new[] { Road(ScenceType.ShiTai, ScenceType.ShiTai, 64, level),
                    Road(ScenceType.ShiTai, ScenceType.ShiTai, 80, level, level > 0 ? StraightUsage.O : StraightUsage.None) };
                cfg.Transition_ShiQiaoToMuQiao = new[] { Road(ScenceType.ShiQiao, ScenceType.MuQiao, 60, level) };
                cfg.Transition_ShiQiaoToShiTai = new[] { Road(ScenceType.ShiQiao, ScenceType.ShiTai, 60, level) };
                cfg.Transition_MuQiaoToShiQiao = new[] { Road(ScenceType.MuQiao, ScenceType.ShiQiao, 60, level) };
                cfg.Transition_ShiTaiToShiQiao = new[] { Road(ScenceType.ShiTai, ScenceType.ShiQiao, 60, level) };
                cfg.Transition_ShiTaiToMuQiao = new[] { Road(ScenceType.ShiTai, ScenceType.MuQiao, 60, level) };
                cfg.ShiQiao_T1 = Road(ScenceType.ShiQiao, ScenceType.ShiQiao, 56, hard);
                cfg.MuQiao_T1 = Road(ScenceType.MuQiao, ScenceType.MuQiao, 56, hard);
                cfg.ShiTai_T1 = Road(ScenceType.ShiTai, ScenceType.ShiTai, 56, hard);
            }
            return root;
        }

        /// <summary>One template straight going from scenery `from` (first half) to `to` (second half).</summary>
        static GameObject Road(ScenceType from, ScenceType to, int length, int level, StraightUsage usage = StraightUsage.None)
        {
            float h = length / 2f;
            Kit a = Kits[from], b = Kits[to];
            Straight s = NewStraight(from == to ? from + "Road" : from + "To" + to, length, usage);
            float bar = h / 3 + 4, water = h * 2 / 3 + 2;
            var obstacles = new List<float>();
            Floor(s, a.Floor, -h, 0);
            if (level < 2) Floor(s, b.Floor, 0, h);
            else
            {
                Floor(s, b.Floor, 0, water - 1.5f);
                Floor(s, b.Floor, water + 1.5f, h);
                Piece(s, RoadUnitType.Floor, "WATER", new Vector3(0, Top - 0.6f, water), new Vector3(RoadWidth, 1, 3), true);
                Piece(s, RoadUnitType.Floor, "BARRIER", new Vector3(0, Top + 1.9f, bar), new Vector3(RoadWidth, 1.5f, 0.6f), true);
                obstacles.AddRange(new[] { water, bar });
            }
            if (level >= 1)
            {
                Piece(s, RoadUnitType.Floor, "SMALLBARRIER", new Vector3(0, Top + 0.25f, 0), new Vector3(RoadWidth, 0.5f, 0.6f), true);
                obstacles.Add(0);
            }
            Piece(s, a.HitA, a.HitATag, new Vector3(1.6f, Top + 1, -h / 3), new Vector3(0.6f, 2, 1.2f), true);
            Piece(s, b.HitB, b.HitBTag, new Vector3(-1.6f, Top + 1, h / 3), new Vector3(0.6f, 2, 1.2f), true);
            Piece(s, b.Gap, b.GapTag, new Vector3(1.6f, Top, h * 2 / 3), new Vector3(0.8f, 1, 2), true);
            Piece(s, a.Deco, "Untagged", new Vector3(-3, Top + 1.5f, -h / 2), new Vector3(0.5f, 3, 0.5f), null);
            Piece(s, b.Deco, "Untagged", new Vector3(3, Top + 1.5f, h / 2), new Vector3(0.5f, 3, 0.5f), null);
            for (float z = -h + 6; z < h - 4; z += 7)
                if (obstacles.TrueForAll(o => Mathf.Abs(z - o) > 3)) Coin(s, z);
            s.Item_CiTiePosition = Mark(s, "CiTiePosition", new Vector3(0, RunY + 0.3f, -h + 3));
            s.Item_BaoXiangPosition = Mark(s, "BaoXiangPosition", new Vector3(0, RunY + 0.3f, h - 3));
            return s.gameObject;
        }

        /// <summary>The tutorial's straights, in the order Beginner hands them out, each followed by
        /// the matching entry of TutorialTurns. The ShowBeginner* triggers stop the run until the
        /// hinted swipe. A turn hint covers the junction square, where the DIRECTION trigger is, and
        /// belongs to the straight the turn leads into (its entry, behind local -z): that straight
        /// stays while the runner leaves the square, so the hint's OnTriggerExit hides it.</summary>
        public static GameObject[] TutorialStraights()
        {
            const int L = 60;
            float h = L / 2f, entry = -h - TurnWidth / 2f;
            Vector3 square = new Vector3(TurnWidth, 2, TurnWidth), gate = new Vector3(RoadWidth, 2, 1);
            Straight up = Tutorial("TutorialJump", L);
            Piece(up, RoadUnitType.Floor, "ShowBeginnerTurnUp", new Vector3(0, Top + 1, -8), gate, true);
            Piece(up, RoadUnitType.Floor, "SMALLBARRIER", new Vector3(0, Top + 0.25f, -5.5f), new Vector3(RoadWidth, 0.5f, 0.6f), true);
            Straight down = Tutorial("TutorialSlide", L);
            Piece(down, RoadUnitType.Floor, "ShowBeginnerTurnDown", new Vector3(0, Top + 1, -8), gate, true);
            Piece(down, RoadUnitType.Floor, "SMALLBARRIER", new Vector3(0, Top + 1.9f, -4), new Vector3(RoadWidth, 1.5f, 0.6f), true);
            Piece(down, RoadUnitType.Floor, "ShowBeginnerTurnRight", new Vector3(0, Top + 1, entry), square, true);
            Straight tilt = Tutorial("TutorialTilt", L);
            Piece(tilt, RoadUnitType.Floor, "ShowBeginnerTurnLeft", new Vector3(0, Top + 1, entry), square, true);
            Piece(tilt, RoadUnitType.Floor, "ShowBeginnerTurnGravity", new Vector3(0, Top + 1, -h + 8), gate, true);
            Piece(tilt, RoadUnitType.ShiQiao_ShiZhuTiao, "GF_SHIQIAOTIAO", new Vector3(1.6f, Top + 1, 0), new Vector3(0.6f, 2, 1.2f), true);
            Piece(tilt, RoadUnitType.ShiQiao_DuanCen, "GF_SHIQIAODUANCEN", new Vector3(-1.6f, Top, 10), new Vector3(0.8f, 1, 2), true);
            Piece(tilt, RoadUnitType.Floor, "ShowBeginnerEnd", new Vector3(0, Top + 1, h - 5), gate, true);
            foreach (Straight s in new[] { up, down, tilt })
                for (float z = -h + 6; z < -10; z += 4) Coin(s, z);
            return new[] { up.gameObject, down.gameObject, tilt.gameObject };
        }

        public static readonly RoadTurn[] TutorialTurns = { RoadTurn.Right, RoadTurn.Left, RoadTurn.Right };

        /// <summary>A plain stone-bridge straight with a lantern, for the tutorial to add its gates to.</summary>
        static Straight Tutorial(string name, int length)
        {
            Straight s = NewStraight(name, length, StraightUsage.None);
            Floor(s, RoadUnitType.ShiQiao_Normals, -length / 2f, 0);
            Floor(s, RoadUnitType.ShiQiao_Normals, 0, length / 2f);
            Piece(s, RoadUnitType.ZhuangShi_DengLong, "Untagged", new Vector3(-3, Top + 1.5f, 0), new Vector3(0.5f, 3, 0.5f), null);
            return s;
        }

        /// <summary>A straight template: inactive (it is data, never run) with two revive points.</summary>
        static Straight NewStraight(string name, int length, StraightUsage usage)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            Straight s = go.AddComponent<Straight>();
            s.StraightLength = length;
            s.Usage = usage;
            float h = length / 2f;
            s.PlayerRevivePosition = new List<GameObject> {
                Mark(s, "Revive", new Vector3(0, RunY + 0.5f, -h + 4)), Mark(s, "Revive", new Vector3(0, RunY + 0.5f, -h / 2)) };
            return s;
        }

        /// <summary>A floor piece from z0 to z1 that carries the runner (BoxCollider, not a trigger).</summary>
        static void Floor(Straight s, RoadUnitType type, float z0, float z1)
        {
            Piece(s, type, "Untagged", new Vector3(0, Top - 0.5f, (z0 + z1) / 2), new Vector3(RoadWidth, 1, z1 - z0), false);
        }

        /// <summary>Adds a piece to the Straight list named after its RoadUnitType (FloorBarriers
        /// for Floor); `trigger` null means no collider.</summary>
        static void Piece(Straight s, RoadUnitType type, string tag, Vector3 pos, Vector3 size, bool? trigger)
        {
            GameObject go = Mark(s, type.ToString(), pos);
            go.transform.localScale = size;
            go.tag = tag;
            if (trigger.HasValue) go.AddComponent<BoxCollider>().isTrigger = trigger.Value;
            var field = typeof(Straight).GetField(type == RoadUnitType.Floor ? "FloorBarriers" : type.ToString());
            var list = (List<GameObject>)field.GetValue(s) ?? new List<GameObject>();
            list.Add(go);
            field.SetValue(s, list);
        }

        static void Coin(Straight s, float z)
        {
            GameObject go = Mark(s, "Coin", new Vector3(0, RunY + 0.5f, z));
            if (s.Coins == null) s.Coins = new List<Coin>();
            s.Coins.Add(go.AddComponent<Coin>());
        }

        static GameObject Mark(Straight s, string name, Vector3 pos)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = s.transform;
            go.transform.localPosition = pos;
            return go;
        }
    }
}
