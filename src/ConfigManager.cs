/*
 * Converts level layouts between scene objects and plain data objects, and saves or loads them
 * through DataModel. Saving takes two steps: TransferGOConfigToLogicalConfig walks every ScenceCfg
 * under a root and builds the Configs tree, going from layout to Straight segment to child object
 * to vector, and then Save writes that tree to SaveFilePath. Loading takes one step: Read fills
 * Configs from a stream, then runs the same chain in reverse through the De_ methods to rebuild
 * one GameObject per layout. Configs is the only state these calls share, and it lives on a single
 * lazily created instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用于管理井字形，场景布局的配置文件
/// 1.地面_沐桥
///   1.1 沐桥Normal
/// 2.地面_石桥
///   2.1 石桥Normal_3个
///   2.2 石桥ShuZhuang
/// 3.地面_石台
///   3.1 石台
/// </summary>
public class ConfigManager
{
    /// <summary>
    /// Save opens its writer on this path exactly as given, and nothing in this class assigns it.
    /// </summary>
    public string SaveFilePath { get; set; }//存储文件

    //1.管理地面类第一梯队

    Opt_ScenceConfigs Configs;//列表中的场景布局对象

    /// <summary>
    /// Single shared instance, created on the first GetInstance call.
    /// </summary>
    static ConfigManager Instance;
    /// <summary>
    /// Private, so instances can only come from GetInstance.
    /// </summary>
    private ConfigManager()
    {

    }
    public static ConfigManager GetInstance()
    {
        // Locking on the type object makes callers run the null check and the creation one at a
        // time, so concurrent first calls still end up sharing one instance.
        lock (typeof(ConfigManager))
        {
            //判断单例是否为空
            if (Instance == null)
            {
                Instance = new ConfigManager();
            }

            return Instance;
        }
    }

    #region 转换函数
    /// <summary>
    /// 将场景布局配置 转换  为可序列化的对象
    /// </summary>
    /// <param name="parent"></param>
    public void TransferGOConfigToLogicalConfig(GameObject parent)
    {
        if (parent == null)
        {
            // A null root leaves Configs untouched.
            return;
        }

        // By default GetComponentsInChildren includes the root itself and skips inactive children,
        // so a ScenceCfg on a disabled object is not collected.
        ScenceCfg[] cfgs = parent.GetComponentsInChildren<ScenceCfg>();
        // Configs is replaced only when at least one ScenceCfg is found. With none, the previous
        // contents stay, and a later Save writes them.
        if (cfgs != null && cfgs.Length > 0)
        {
            Configs = new Opt_ScenceConfigs();
            Configs.Configs = new Opt_ScenceConfig[cfgs.Length];
            for (int i = 0; i < cfgs.Length; i++)
            {
                // The array order follows the component search order, so index i here matches
                // index i of the GameObject array that Read later returns.
                Configs.Configs[i] = TransferGOScenceToLogicalScence(cfgs[i]);
            }
        }
    }

    /// <summary>
    /// 读取保存的模型文件
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public GameObject[] Read(System.IO.Stream stream)
    {
       
        // The reader consumes the stream in the order the Serialize methods wrote it. Read is
        // handed an empty Opt_ScenceConfigs to fill and return, which is why the result is cast.
        DataModel.Reader r = new DataModel.Reader(stream);
        try
        {
            // This overwrites Configs, so a Save after Read writes the loaded layouts.
            Configs = (Opt_ScenceConfigs)r.Read(new Opt_ScenceConfigs());
        }
        finally
        {
            r.Close();
        }

        // Creates one new root GameObject per stored layout, returned in stored order.
        GameObject[] parents = new GameObject[Configs.Configs.Length];
        for (int i = 0; i < Configs.Configs.Length; i++)
        {
            // Each root gets a fresh ScenceCfg. The straight segments it references are created as
            // separate scene-root objects, not as children of this root.
            GameObject parent = De_TransferGOScenceToLogicalScence(Configs.Configs[i]);
            parents[i] = parent;
        }
        return parents;
    }

    /// <summary>
    /// 根据绑定配置文件
    /// 序列化保存模型配置，保存为文本文件
    /// </summary>
    public void Save()
    {
        //新建文件
        DataModel.Writer w = new DataModel.Writer(SaveFilePath);
        try
        {
            // Writes the whole Configs tree in one call; the nested Serialize methods decide the
            // field order.
            w.Write(Configs);
        }
        finally
        {
            w.Close();
        }
    }

    private Opt_ScenceConfig TransferGOScenceToLogicalScence(ScenceCfg cfg)
    {
        // Copies the three enable flags and converts every segment slot, single slots through
        // TransferGOStraightToLogicalStraight and arrays through the _Array helper. Null slots
        // stay null.
        Opt_ScenceConfig cfgData = new Opt_ScenceConfig()
        {
            EnableMuQiao = cfg.EnableMuQiao,
            EnableShiQiao = cfg.EnableShiQiao,
            EnableShiTai = cfg.EnableShiTai,
            MuQiao_T1 = TransferGOStraightToLogicalStraight(cfg.MuQiao_T1),
            ShiQiao_T1 = TransferGOStraightToLogicalStraight(cfg.ShiQiao_T1),
            ShiTai_T1 = TransferGOStraightToLogicalStraight(cfg.ShiTai_T1),
            Transition_MuQiaoToShiQiao = TransferGOStraightToLogicalStraight_Array(cfg.Transition_MuQiaoToShiQiao),
            Transition_ShiQiaoToMuQiao = TransferGOStraightToLogicalStraight_Array(cfg.Transition_ShiQiaoToMuQiao),
            Transition_ShiQiaoToShiTai = TransferGOStraightToLogicalStraight_Array(cfg.Transition_ShiQiaoToShiTai),
            Transition_ShiTaiToMuQiao = TransferGOStraightToLogicalStraight_Array(cfg.Transition_ShiTaiToMuQiao),
            Transition_ShiTaiToShiQiao = TransferGOStraightToLogicalStraight_Array(cfg.Transition_ShiTaiToShiQiao),

            ShiQiaoRoads =TransferGOStraightToLogicalStraight_Array(cfg.ShiQiaoRoads),
            MuQiaoRoads = TransferGOStraightToLogicalStraight_Array(cfg.MuQiaoRoads),
            ShiTaiRoads = TransferGOStraightToLogicalStraight_Array(cfg.ShiTaiRoads)
        };
        return cfgData;
    }

    private GameObject De_TransferGOScenceToLogicalScence(Opt_ScenceConfig optCfg)
    {
        // This root is left active, unlike the segments, which come back inactive from
        // De_TransferGOStraightToLogicalStraight.
        GameObject parent = new GameObject();
        parent.AddComponent(typeof(ScenceCfg));
        ScenceCfg cfg = parent.GetComponent<ScenceCfg>();
        cfg.EnableMuQiao = optCfg.EnableMuQiao;
        cfg.EnableShiQiao = optCfg.EnableShiQiao;
        cfg.EnableShiTai = optCfg.EnableShiTai;
        // Each assignment mirrors one in TransferGOScenceToLogicalScence. A field added on one
        // side must also be added on the other, or it will not survive a save and load.
        cfg.MuQiao_T1 = De_TransferGOStraightToLogicalStraight(optCfg.MuQiao_T1);
        cfg.ShiQiao_T1 = De_TransferGOStraightToLogicalStraight(optCfg.ShiQiao_T1);
        cfg.ShiTai_T1 = De_TransferGOStraightToLogicalStraight(optCfg.ShiTai_T1);
        cfg.Transition_MuQiaoToShiQiao = De_TransferGOStraightToLogicalStraight_Array(optCfg.Transition_MuQiaoToShiQiao);
        cfg.Transition_ShiQiaoToMuQiao = De_TransferGOStraightToLogicalStraight_Array(optCfg.Transition_ShiQiaoToMuQiao);
        cfg.Transition_ShiQiaoToShiTai = De_TransferGOStraightToLogicalStraight_Array(optCfg.Transition_ShiQiaoToShiTai);
        cfg.Transition_ShiTaiToMuQiao = De_TransferGOStraightToLogicalStraight_Array(optCfg.Transition_ShiTaiToMuQiao);
        cfg.Transition_ShiTaiToShiQiao = De_TransferGOStraightToLogicalStraight_Array(optCfg.Transition_ShiTaiToShiQiao);

        cfg.ShiQiaoRoads = De_TransferGOStraightToLogicalStraight_Array(optCfg.ShiQiaoRoads);
        cfg.MuQiaoRoads = De_TransferGOStraightToLogicalStraight_Array(optCfg.MuQiaoRoads);
        cfg.ShiTaiRoads = De_TransferGOStraightToLogicalStraight_Array(optCfg.ShiTaiRoads);

        return parent;
    }

    private Opt_Straight[] TransferGOStraightToLogicalStraight_Array(GameObject[] goStraights)
    {
        // Null in gives null out. An empty array gives an empty array, unlike
        // TransferGOGameObjectToLogicalGO_Array, which turns empty into null.
        if (goStraights == null)
        {
            return null;
        }
        Opt_Straight[] os = new Opt_Straight[goStraights.Length];
        for (int i = 0; i < goStraights.Length; i++)
        {
            // A null element stays null in the same slot, so positions within the transition and
            // road arrays are preserved.
            os[i] = TransferGOStraightToLogicalStraight(goStraights[i]);
        }

        return os;
    }

    private GameObject[] De_TransferGOStraightToLogicalStraight_Array(Opt_Straight[] ostrs)
    {
        if (ostrs == null)
        {
            return null;
        }

        GameObject[] goStraights = new GameObject[ostrs.Length];

        for (int i = 0; i < ostrs.Length; i++)
        {
            // A null stored segment becomes a null entry at the same index.
            goStraights[i] = De_TransferGOStraightToLogicalStraight(ostrs[i]);
        }
        return goStraights;
        
    }

    /// <summary>
    /// 将可视化的游戏物体改为可序列化的对象
    /// </summary>
    /// <param name="goStraight"></param>
    private Opt_Straight TransferGOStraightToLogicalStraight(GameObject goStraight)
    {
        // An empty segment slot is saved as null.
        if (goStraight == null)
        {
            return null;
        }
        Opt_Straight os = new Opt_Straight();
        //转换每个引用列表一一对应
        Straight straight = goStraight.GetComponent<Straight>();
        //1.1 金币列表===》直线金币列表
        if (straight.Coins != null && straight.Coins.Count > 0)
        {
            // Coins hold Coin components, so each entry is converted through its GameObject,
            // recording its tag, local transform and collider flags.
            os.Coins = new Opt_GameObject[straight.Coins.Count];
            for (int i = 0; i < straight.Coins.Count; i++)
            {
                os.Coins[i] = TransferGOGameObjectToLogicalGO(straight.Coins[i].gameObject);
            }
        }
        //1.2 地面障碍物列表
        if (straight.FloorBarriers != null && straight.FloorBarriers.Count > 0)
        {
            // ToArray copies the list into the array form the helper takes. The Count check keeps
            // empty lists away from it, so an empty list and a null list both save as null.
            os.FloorBarriers = TransferGOGameObjectToLogicalGO_Array(straight.FloorBarriers.ToArray());
        }

        //1.3 宝箱位置列表
        //1.4 刺墙位置列表
        os.Item_BaoXiangPosition = TransferGOGameObjectToLogicalGO(straight.Item_BaoXiangPosition);
        // Single item slots are converted directly, and a missing object is saved as null rather
        // than skipped.
        os.Item_CiTiePosition = TransferGOGameObjectToLogicalGO(straight.Item_CiTiePosition);

        //1.6 沐桥列表
        if (straight.MuQiao_BanChe != null && straight.MuQiao_BanChe.Count > 0)
        {
            // Every list from here on follows the same rule: null or empty saves as null, and
            // otherwise each object becomes one Opt_GameObject in list order.
            os.MuQiao_BanChe = TransferGOGameObjectToLogicalGO_Array(straight.MuQiao_BanChe.ToArray());
        }

        //1.7 沐桥断缺列表
        if (straight.MuQiao_DuanCen != null && straight.MuQiao_DuanCen.Count > 0)
        {
            os.MuQiao_DuanCen = TransferGOGameObjectToLogicalGO_Array(straight.MuQiao_DuanCen.ToArray());
        }

        //1.8 沐桥开木列表
        if (straight.MuQiao_Normals != null && straight.MuQiao_Normals.Count > 0)
        {
            os.MuQiao_Normals = TransferGOGameObjectToLogicalGO_Array(straight.MuQiao_Normals.ToArray());
        }

        //1.9  沐桥失车列表
        if (straight.MuQiao_ShuiChe != null && straight.MuQiao_ShuiChe.Count > 0)
        {
            os.MuQiao_ShuiChe = TransferGOGameObjectToLogicalGO_Array(straight.MuQiao_ShuiChe.ToArray());
        }

        //1.10 角色复活的位置列表
        if (straight.PlayerRevivePosition != null && straight.PlayerRevivePosition.Count > 0)
        {
            os.PlayerRevivePosition = TransferGOGameObjectToLogicalGO_Array(straight.PlayerRevivePosition.ToArray());
        }

        //1.11 石桥断缺列表
        if (straight.ShiQiao_DuanCen != null && straight.ShiQiao_DuanCen.Count > 0)
        {
            os.ShiQiao_DuanCen = TransferGOGameObjectToLogicalGO_Array(straight.ShiQiao_DuanCen.ToArray());
        }

        //1.12 石桥开木列表
        if (straight.ShiQiao_Normals != null && straight.ShiQiao_Normals.Count > 0)
        {
            os.ShiQiao_Normals = TransferGOGameObjectToLogicalGO_Array(straight.ShiQiao_Normals.ToArray());
        }

        //1.13 石桥平接断缺，终点
        if (straight.ShiQiao_PinJieDuanCenEnd != null && straight.ShiQiao_PinJieDuanCenEnd.Count > 0)
        {
            // End, middle and start pieces are kept as three separate lists, so each keeps its own
            // order and can be rebuilt independently.
            os.ShiQiao_PinJieDuanCenEnd = TransferGOGameObjectToLogicalGO_Array(straight.ShiQiao_PinJieDuanCenEnd.ToArray());
        }

        //1.14 石桥平接断缺， 中间部分
        if (straight.ShiQiao_PinJieDuanCenMiddle != null && straight.ShiQiao_PinJieDuanCenMiddle.Count > 0)
        {
            os.ShiQiao_PinJieDuanCenMiddle = TransferGOGameObjectToLogicalGO_Array(straight.ShiQiao_PinJieDuanCenMiddle.ToArray());
        }

        //1.15 石桥平接断缺， 起点部分
        if (straight.ShiQiao_PinJieDuanCenStart != null && straight.ShiQiao_PinJieDuanCenStart.Count > 0)
        {
            os.ShiQiao_PinJieDuanCenStart = TransferGOGameObjectToLogicalGO_Array(straight.ShiQiao_PinJieDuanCenStart.ToArray());
        }

        //1.16 石桥视柱化
        if (straight.ShiQiao_ShiZhuHua != null && straight.ShiQiao_ShiZhuHua.Count > 0)
        {
            os.ShiQiao_ShiZhuHua = TransferGOGameObjectToLogicalGO_Array(straight.ShiQiao_ShiZhuHua.ToArray());
        }

        //1.17 石桥视柱条
        if (straight.ShiQiao_ShiZhuTiao != null && straight.ShiQiao_ShiZhuTiao.Count > 0)
        {
            os.ShiQiao_ShiZhuTiao = TransferGOGameObjectToLogicalGO_Array(straight.ShiQiao_ShiZhuTiao.ToArray());
        }

        //1.18 石桥树桩
        if (straight.ShiQiao_ShuZhuang != null && straight.ShiQiao_ShuZhuang.Count > 0)
        {
            os.ShiQiao_ShuZhuang = TransferGOGameObjectToLogicalGO_Array(straight.ShiQiao_ShuZhuang.ToArray());
        }

        //1.19 石台断缺
        if (straight.ShiTai_DuanCen != null && straight.ShiTai_DuanCen.Count > 0)
        {
            os.ShiTai_DuanCen = TransferGOGameObjectToLogicalGO_Array(straight.ShiTai_DuanCen.ToArray());
        }

        //1.20 石台开木列表
        if (straight.ShiTai_Normal != null && straight.ShiTai_Normal.Count > 0)
        {
            os.ShiTai_Normal = TransferGOGameObjectToLogicalGO_Array(straight.ShiTai_Normal.ToArray());
        }

        //1.20 石台柱子
        if (straight.ShiTai_ZhuZi != null && straight.ShiTai_ZhuZi.Count > 0)
        {
            os.ShiTai_ZhuZi = TransferGOGameObjectToLogicalGO_Array(straight.ShiTai_ZhuZi.ToArray());
        }

        //1.21 直线长度
        os.StraightLength = straight.StraightLength;

        //1.22 直线用途
        os.Usage = (int)straight.Usage;

        //1.23 装饰-灯笼
        if (straight.ZhuangShi_DengLong != null && straight.ZhuangShi_DengLong.Count > 0)
        {
            // Decoration lists use the same rule. Like every other entry, each one is restored as
            // a direct child of the rebuilt segment.
            os.ZhuangShi_DengLong = TransferGOGameObjectToLogicalGO_Array(straight.ZhuangShi_DengLong.ToArray());
        }

        //1.24 装饰-灯塔
        if (straight.ZhuangShi_DengTa != null && straight.ZhuangShi_DengTa.Count > 0)
        {
            os.ZhuangShi_DengTa = TransferGOGameObjectToLogicalGO_Array(straight.ZhuangShi_DengTa.ToArray());
        }

        //1.25 装饰-荷花
        if (straight.ZhuangShi_HeHua != null && straight.ZhuangShi_HeHua.Count > 0)
        {
            os.ZhuangShi_HeHua = TransferGOGameObjectToLogicalGO_Array(straight.ZhuangShi_HeHua.ToArray());
        }

        //1.26 装饰-水藻
        if (straight.ZhuangShi_ShuiSong != null && straight.ZhuangShi_ShuiSong.Count > 0)
        {
            os.ZhuangShi_ShuiSong = TransferGOGameObjectToLogicalGO_Array(straight.ZhuangShi_ShuiSong.ToArray());
        }

        //1.27 装饰-树桩
        if (straight.ZhuangShi_ShuZhuang != null && straight.ZhuangShi_ShuZhuang.Count > 0)
        {
            os.ZhuangShi_ShuZhuang = TransferGOGameObjectToLogicalGO_Array(straight.ZhuangShi_ShuZhuang.ToArray());
        }

        //1.28 装饰-柱子
        if (straight.ZhuangShi_ZhuZi != null && straight.ZhuangShi_ZhuZi.Count > 0)
        {
            os.ZhuangShi_ZhuZi = TransferGOGameObjectToLogicalGO_Array(straight.ZhuangShi_ZhuZi.ToArray());
        }
        // StraightLength and Usage are always copied, and the lists only when non-empty. Usage is
        // stored as the enum's int value, so reordering the StraightUsage members changes what
        // existing files load as.
        return os;

    }

    /// <summary>
    /// Rebuilds one segment: a new GameObject with a Straight component, every stored child
    /// recreated under it, and each list on Straight pointing at those new children.
    /// </summary>
    private GameObject De_TransferGOStraightToLogicalStraight(Opt_Straight ostr)
    {
        if (ostr == null)
        {
            return null;
        }
        GameObject goStr = new GameObject();
        // The segment is made inactive before any component or child is added, so OnEnable on
        // Straight and on the new children does not run during the rebuild.
        goStr.SetActive(false);
        // The string overload looks up the Straight type by name, and the next line fetches the
        // added component as a typed reference.
        goStr.AddComponent("Straight");

        Straight straight = goStr.GetComponent<Straight>();

        //1.1
        if (ostr.Coins != null && ostr.Coins.Length > 0)
        {
            // A list is created only when stored data exists; otherwise the field keeps whatever
            // value Straight started with.
            straight.Coins = new List<Coin>();

            for (int i = 0; i < ostr.Coins.Length; i++)
            {
                Opt_GameObject ogo = ostr.Coins[i];

                // Coins are built by hand rather than through De_TransferGOGameObjectToLogicalGO:
                // the tag, the local transform and, when one was recorded, the BoxCollider.
                GameObject CoinChild = new GameObject();
                CoinChild.AddComponent(typeof(Coin));
                Coin coin = CoinChild.GetComponent<Coin>();

                // The parent is set before the local values so that they are applied relative to
                // the segment.
                CoinChild.transform.parent = goStr.transform;
                CoinChild.transform.localPosition = De_TransferGOVector3ToLogicalGO(ogo.LocalPosition);
                CoinChild.transform.localEulerAngles = De_TransferGOVector3ToLogicalGO(ogo.LocalEulerAngles);
                CoinChild.transform.localScale = De_TransferGOVector3ToLogicalGO(ogo.LocalScale);
                // The tag must exist in the project's tag list, because Unity throws when an
                // unknown tag is assigned.
                CoinChild.tag = ogo.Tag;
                if (ogo.isBoxCollider)
                {
                    CoinChild.AddComponent(typeof(BoxCollider));
                    CoinChild.GetComponent<BoxCollider>().isTrigger = ogo.BoxColliderTriger;
                }

                straight.Coins.Add(coin);
            }
        }


        //1.2
        if (ostr.FloorBarriers != null && ostr.FloorBarriers.Length > 0)
        {
            straight.FloorBarriers = new List<GameObject>();

            for (int i = 0; i < ostr.FloorBarriers.Length; i++)
            {
                Opt_GameObject ogo = ostr.FloorBarriers[i];

                // Floor barriers go through the shared builder, which also restores a BoxCollider
                // when one was recorded.
                GameObject child = De_TransferGOGameObjectToLogicalGO(goStr, ogo);

                straight.FloorBarriers.Add(child);
            }
        }

        //1.3 宝箱位置
        straight.Item_BaoXiangPosition = De_TransferGOGameObjectToLogicalGO(goStr, ostr.Item_BaoXiangPosition);
        // A null stored item leaves a null field.
        straight.Item_CiTiePosition = De_TransferGOGameObjectToLogicalGO(goStr, ostr.Item_CiTiePosition);

        //1.6 沐桥的半扯
        if (ostr.MuQiao_BanChe != null && ostr.MuQiao_BanChe.Length > 0)
        {
            // The array helper reads Length without a null check, which is why every call sits
            // behind the null-and-empty test.
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.MuQiao_BanChe);
            // new List copies the array, so the list and the temporary array are separate
            // collections holding the same objects.
            straight.MuQiao_BanChe = new List<GameObject>(gos);
        }

        //1.7
        if (ostr.MuQiao_DuanCen != null && ostr.MuQiao_DuanCen.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.MuQiao_DuanCen);
            straight.MuQiao_DuanCen = new List<GameObject>(gos);
        }

        //1.8
        if (ostr.MuQiao_Normals != null && ostr.MuQiao_Normals.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.MuQiao_Normals);
            straight.MuQiao_Normals = new List<GameObject>(gos);
        }

        //1.9
        if (ostr.MuQiao_ShuiChe != null && ostr.MuQiao_ShuiChe.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.MuQiao_ShuiChe);
            straight.MuQiao_ShuiChe = new List<GameObject>(gos);
        }

        //1.10 角色复活的位置列表
        if (ostr.PlayerRevivePosition != null && ostr.PlayerRevivePosition.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.PlayerRevivePosition);
            straight.PlayerRevivePosition = new List<GameObject>(gos);
        }

        //1.11 石桥断缺列表
        if (ostr.ShiQiao_DuanCen != null && ostr.ShiQiao_DuanCen.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiQiao_DuanCen);
            straight.ShiQiao_DuanCen = new List<GameObject>(gos);
        }

        //1.12 石桥开木列表
        if (ostr.ShiQiao_Normals != null && ostr.ShiQiao_Normals.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiQiao_Normals);
            straight.ShiQiao_Normals = new List<GameObject>(gos);
        }

        //1.13 石桥平接断缺，终点
        if (ostr.ShiQiao_PinJieDuanCenEnd != null && ostr.ShiQiao_PinJieDuanCenEnd.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiQiao_PinJieDuanCenEnd);
            straight.ShiQiao_PinJieDuanCenEnd = new List<GameObject>(gos);
        }

        //1.14 石桥平接断缺， 中间部分
        if (ostr.ShiQiao_PinJieDuanCenMiddle != null && ostr.ShiQiao_PinJieDuanCenMiddle.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiQiao_PinJieDuanCenMiddle);
            straight.ShiQiao_PinJieDuanCenMiddle = new List<GameObject>(gos);
        }

        //1.15 石桥平接断缺， 起点部分
        if (ostr.ShiQiao_PinJieDuanCenStart != null && ostr.ShiQiao_PinJieDuanCenStart.Length > 0)
        {
            GameObject[]gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiQiao_PinJieDuanCenStart);
            straight.ShiQiao_PinJieDuanCenStart = new List<GameObject>(gos);
        }

        //1.16 石桥视柱化
        if (ostr.ShiQiao_ShiZhuHua != null && ostr.ShiQiao_ShiZhuHua.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiQiao_ShiZhuHua);
            straight.ShiQiao_ShiZhuHua = new List<GameObject>(gos);
        }

        //1.17 石桥视柱条
        if (ostr.ShiQiao_ShiZhuTiao != null && ostr.ShiQiao_ShiZhuTiao.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiQiao_ShiZhuTiao);
            straight.ShiQiao_ShiZhuTiao = new List<GameObject>(gos);
        }

        //1.18 石桥树桩
        if (ostr.ShiQiao_ShuZhuang != null && ostr.ShiQiao_ShuZhuang.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiQiao_ShuZhuang);
            straight.ShiQiao_ShuZhuang = new List<GameObject>(gos);
        }

        //1.19 石台断缺
        if (ostr.ShiTai_DuanCen != null && ostr.ShiTai_DuanCen.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiTai_DuanCen);
            straight.ShiTai_DuanCen = new List<GameObject>(gos);
        }

        //1.20 石台开木
        if (ostr.ShiTai_Normal != null && ostr.ShiTai_Normal.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiTai_Normal);
            straight.ShiTai_Normal = new List<GameObject>(gos);
        }

        //1.20 石台柱子
        if (ostr.ShiTai_ZhuZi != null && ostr.ShiTai_ZhuZi.Length > 0)
        {
            GameObject[]gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ShiTai_ZhuZi);
            straight.ShiTai_ZhuZi = new List<GameObject>(gos);
        }

        //1.21 直线长度
        straight.StraightLength = ostr.StraightLength;

        //1.22 直线用途
        straight.Usage = (StraightUsage)ostr.Usage;

        //1.23 装饰-灯笼
        if (ostr.ZhuangShi_DengLong != null && ostr.ZhuangShi_DengLong.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ZhuangShi_DengLong);
            straight.ZhuangShi_DengLong= new List<GameObject>(gos);
        }

        //1.24 装饰-灯塔
        if (ostr.ZhuangShi_DengTa != null && ostr.ZhuangShi_DengTa.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ZhuangShi_DengTa);
            straight.ZhuangShi_DengTa = new List<GameObject>(gos);
        }

        //1.25 装饰-荷花
        if (ostr.ZhuangShi_HeHua != null && ostr.ZhuangShi_HeHua.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ZhuangShi_HeHua);
            straight.ZhuangShi_HeHua = new List<GameObject>(gos);
        }

        //1.26 装饰-水藻
        if (ostr.ZhuangShi_ShuiSong != null && ostr.ZhuangShi_ShuiSong.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ZhuangShi_ShuiSong);
            straight.ZhuangShi_ShuiSong = new List<GameObject>(gos);
        }

        //1.27 装饰-树桩
        if (ostr.ZhuangShi_ShuZhuang != null && ostr.ZhuangShi_ShuZhuang.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ZhuangShi_ShuZhuang);
            straight.ZhuangShi_ShuZhuang = new List<GameObject>(gos);
        }

        //1.28 装饰-柱子
        if (ostr.ZhuangShi_ZhuZi != null && ostr.ZhuangShi_ZhuZi.Length > 0)
        {
            GameObject[] gos = De_TransferGOGameObjectToLogicalGO_Array(goStr, ostr.ZhuangShi_ZhuZi);
            straight.ZhuangShi_ZhuZi = new List<GameObject>(gos);
        }

        // The segment is returned inactive; the caller decides when the segment and its children
        // go live.
        goStr.SetActive(false);
        return goStr;
    }

    /// <summary>
    /// 将可视化的游戏物体改为可序列化的对象
    /// </summary>
    /// <param name="gos"></param>
    private Opt_GameObject[] TransferGOGameObjectToLogicalGO_Array(GameObject[] gos)
    {
        // Empty and null both become null, so after a save and load an empty list and a missing
        // list look the same.
        if (gos == null || gos.Length == 0)
        {
            return null;
        }
        Opt_GameObject[] ogos = new Opt_GameObject[gos.Length];

        for (int j = 0; j < gos.Length; j++)
        {
            ogos[j] = TransferGOGameObjectToLogicalGO(gos[j]);
        }

        return ogos;
    }
    private Opt_GameObject TransferGOGameObjectToLogicalGO(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        Opt_GameObject ogo = new Opt_GameObject();

        // Only the tag, local position, local Euler angles and local scale are kept. The name,
        // parent and other components are not stored.
        ogo.Tag = go.tag;
        // Local values are taken relative to the object's own parent, while the rebuild parents
        // every object directly under its segment, so only direct children of the segment keep
        // their exact placement.
        ogo.LocalPosition = TransferGOVector3ToLogicalGO(go.transform.localPosition);
        // Euler angles are read back in Unity's normalized form. For example, a rotation set as
        // -90 on X is stored as 270, which rebuilds to the same orientation.
        ogo.LocalEulerAngles = TransferGOVector3ToLogicalGO(go.transform.localEulerAngles);
        ogo.LocalScale = TransferGOVector3ToLogicalGO(go.transform.localScale);

        // Only whether a BoxCollider exists and the first one's isTrigger are recorded, not its
        // size or center, so a rebuilt collider uses Unity's default size and center.
        BoxCollider[] colliders = go.GetComponents<BoxCollider>();
        if (colliders != null && colliders.Length > 0)
        {
            ogo.isBoxCollider = true;
            ogo.BoxColliderTriger = colliders[0].isTrigger;
        }

        return ogo;
    }

    /// <summary>
    /// The caller must pass a non-null ogos. Every object is parented under parent and kept in
    /// stored order.
    /// </summary>
    private GameObject[] De_TransferGOGameObjectToLogicalGO_Array(GameObject parent, Opt_GameObject[] ogos)
    {
        GameObject[] gos = new GameObject[ogos.Length];

        for (int i = 0; i < ogos.Length; i++)
        {
            gos[i] = De_TransferGOGameObjectToLogicalGO(parent, ogos[i]);
        }

        return gos;
    }

    private GameObject De_TransferGOGameObjectToLogicalGO(GameObject parent, Opt_GameObject ogo)
    {
        if (ogo==null)
        {
            return null;
        }

        GameObject go = new GameObject();
        // With no parent, the object stays at scene root, and its local values act as world
        // values.
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        

        go.transform.localPosition = De_TransferGOVector3ToLogicalGO(ogo.LocalPosition);
        go.transform.localEulerAngles = De_TransferGOVector3ToLogicalGO(ogo.LocalEulerAngles);
        go.transform.localScale = De_TransferGOVector3ToLogicalGO(ogo.LocalScale);

        go.tag = ogo.Tag;

        // A collider is recreated only when the source had one, and only its isTrigger flag is
        // restored.
        if (ogo.isBoxCollider)
        {
            go.AddComponent(typeof(BoxCollider));
            go.GetComponent<BoxCollider>().isTrigger = ogo.BoxColliderTriger;
        }
        return go;
    }

    /// <summary>
    /// Copies the three components into the serializable vector; De_TransferGOVector3ToLogicalGO is
    /// the exact inverse.
    /// </summary>
    private Opt_Vector3 TransferGOVector3ToLogicalGO(Vector3 v3)
    {
        return new Opt_Vector3() 
        {
            X = v3.x,
            Y = v3.y,
            Z = v3.z
        };
    }
    private Vector3 De_TransferGOVector3ToLogicalGO(Opt_Vector3 v3)
    {
        // Relies on every Opt_GameObject having all three vectors set, which
        // TransferGOGameObjectToLogicalGO always does.
        return new Vector3(v3.X, v3.Y, v3.Z);
    }

    #endregion

}

/// <summary>
/// 可序列化的游戏物体
/// </summary>
public class Opt_GameObject : DataModel.ISerializable
{
    public string Tag;
    /// <summary>
    /// True when the source object had at least one BoxCollider; only then is a collider added on
    /// rebuild.
    /// </summary>
    public bool isBoxCollider;//如果是碰撞体，是否isTrigger

    /// <summary>
    /// The first BoxCollider's isTrigger, which is meaningful only when isBoxCollider is true.
    /// </summary>
    public bool BoxColliderTriger;

    /// <summary>
    /// Transform values relative to the object's parent at the time of saving.
    /// </summary>
    public Opt_Vector3 LocalPosition;
    public Opt_Vector3 LocalEulerAngles;
    public Opt_Vector3 LocalScale;


    /// <summary>
    /// Returns a fresh empty instance, as the DataModel interface requires.
    /// </summary>
    public DataModel.ISerializable New()
    {
        return new Opt_GameObject();
    }

    public void Serialize(DataModel.Writer w)
    {
        // Write order is the tag, the three vectors, then both flags. Deserialize must read in
        // exactly this order, and changing it makes existing files load into the wrong fields.
        w.Write(Tag);
        w.Write(LocalPosition);
        w.Write(LocalEulerAngles);
        w.Write(LocalScale);
        w.Write(isBoxCollider);
        w.Write(BoxColliderTriger);
    }

    /// <summary>
    /// Reads the fields back in the order Serialize wrote them, passing each vector read a fresh
    /// Opt_Vector3 to fill.
    /// </summary>
    public void Deserialize(DataModel.Reader r)
    {
        Tag = r.ReadString();
        LocalPosition = (Opt_Vector3)r.Read(new Opt_Vector3());
        LocalEulerAngles = (Opt_Vector3)r.Read(new Opt_Vector3());
        LocalScale = (Opt_Vector3)r.Read(new Opt_Vector3());
        // The two flags come last, matching Serialize.
        isBoxCollider = r.ReadBool();
        BoxColliderTriger = r.ReadBool();
    }
}
