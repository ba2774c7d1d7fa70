/*
 * Builds a runnable straight from a template's Straight. Revive, chest and magnet markers are
 * copied as empty transforms and coins are instantiated at once, while the listed piece lists are
 * stored only as RoadUnitInfo records. InitGameObject later turns one record into a pooled object
 * under the straight, and FreeRoad passes a straight to its UnloadRoad. UnitPrefabs is indexed by
 * the RoadUnitType value cast to int, so its order must follow the enum. Instance is set only in
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 把ConfigManager读出的直道模板变成可以跑的直道:
/// 模板里只有各个构件的位置, 标签和碰撞体, 真正的构件按RoadUnitType从对象池里取,
/// 每种类型一个预设(UnitPrefabs按RoadUnitType的顺序)
/// </summary>
public class RoadUnitConfig : MonoBehaviour
{
    public static RoadUnitConfig Instance;
    public GameObject[] UnitPrefabs;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 按模板生成一条直道, 复活点, 宝箱磁铁位置和金币立刻就有, 路面构件由Straight.ActiveRoad逐帧装入
    /// </summary>
    public GameObject GetRoad(GameObject template, bool inactive)
    {
        Straight prefab = template.GetComponent<Straight>();
        GameObject go = new GameObject(template.name);
        // Kept inactive while it is filled, so the added Straight and the copied children do not
        // start before their fields are set; the end of GetRoad activates it unless inactive is
        // true.
        go.SetActive(false);
        Straight straight = go.AddComponent<Straight>();
        straight.StraightLength = prefab.StraightLength;
        straight.Usage = prefab.Usage;
        straight.ChildrensComponent = new List<GameObject>();
        // Always a list, empty when the template has no revive positions, so readers need no null
        // check here.
        straight.PlayerRevivePosition = new List<GameObject>();
        if (prefab.PlayerRevivePosition != null)
        {
            foreach (GameObject pos in prefab.PlayerRevivePosition)
            {
                straight.PlayerRevivePosition.Add(CopyPosition(go, pos));
            }
        }
        // CopyPosition gives null for a missing marker, so these two fields can be null on the new
        // straight.
        straight.Item_BaoXiangPosition = CopyPosition(go, prefab.Item_BaoXiangPosition);
        straight.Item_CiTiePosition = CopyPosition(go, prefab.Item_CiTiePosition);
        // Coins stays null, not empty, when the template has none; each template coin becomes a
        // fresh Instantiate of the Coin prefab, not a pooled object, with the coin's local
        // position, rotation and tag.
        if (prefab.Coins != null)
        {
            straight.Coins = new List<Coin>();
            foreach (Coin coin in prefab.Coins)
            {
                GameObject c = (GameObject)Instantiate(UnitPrefabs[(int)RoadUnitType.Coin]);
                c.transform.parent = go.transform;
                c.transform.localPosition = coin.transform.localPosition;
                c.transform.localEulerAngles = coin.transform.localEulerAngles;
                c.tag = coin.tag;
                straight.Coins.Add(c.GetComponent<Coin>());
            }
        }

        // RoadInfos ends up grouped by type in the order of these calls; a type whose template
        // list is null adds nothing.
        straight.RoadInfos = new List<RoadUnitInfo>();
        AddInfos(straight.RoadInfos, RoadUnitType.Floor, prefab.FloorBarriers);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiQiao_Normals, prefab.ShiQiao_Normals);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiQiao_DuanCen, prefab.ShiQiao_DuanCen);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiQiao_ShiZhuHua, prefab.ShiQiao_ShiZhuHua);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiQiao_ShiZhuTiao, prefab.ShiQiao_ShiZhuTiao);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiQiao_ShuZhuang, prefab.ShiQiao_ShuZhuang);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiQiao_PinJieDuanCenStart, prefab.ShiQiao_PinJieDuanCenStart);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiQiao_PinJieDuanCenMiddle, prefab.ShiQiao_PinJieDuanCenMiddle);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiQiao_PinJieDuanCenEnd, prefab.ShiQiao_PinJieDuanCenEnd);
        AddInfos(straight.RoadInfos, RoadUnitType.MuQiao_Normals, prefab.MuQiao_Normals);
        AddInfos(straight.RoadInfos, RoadUnitType.MuQiao_DuanCen, prefab.MuQiao_DuanCen);
        AddInfos(straight.RoadInfos, RoadUnitType.MuQiao_BanChe, prefab.MuQiao_BanChe);
        AddInfos(straight.RoadInfos, RoadUnitType.MuQiao_ShuiChe, prefab.MuQiao_ShuiChe);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiTai_Normal, prefab.ShiTai_Normal);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiTai_DuanCen, prefab.ShiTai_DuanCen);
        AddInfos(straight.RoadInfos, RoadUnitType.ShiTai_ZhuZi, prefab.ShiTai_ZhuZi);
        AddInfos(straight.RoadInfos, RoadUnitType.ZhuangShi_ShuiSong, prefab.ZhuangShi_ShuiSong);
        AddInfos(straight.RoadInfos, RoadUnitType.ZhuangShi_ShuZhuang, prefab.ZhuangShi_ShuZhuang);
        AddInfos(straight.RoadInfos, RoadUnitType.ZhuangShi_DengTa, prefab.ZhuangShi_DengTa);
        AddInfos(straight.RoadInfos, RoadUnitType.ZhuangShi_DengLong, prefab.ZhuangShi_DengLong);
        AddInfos(straight.RoadInfos, RoadUnitType.ZhuangShi_ZhuZi, prefab.ZhuangShi_ZhuZi);

        go.SetActive(!inactive);
        return go;
    }

    /// <summary>
    /// 直道用完了, 构件还给对象池
    /// </summary>
    public void FreeRoad(GameObject road)
    {
        road.GetComponent<Straight>().UnloadRoad();
    }

    /// <summary>
    /// 从对象池取出一块构件, 放到直道下面
    /// </summary>
    public GameObject InitGameObject(Straight straight, RoadUnitInfo info)
    {
        // The pool key is "RoadUnit" plus the enum name, e.g. RoadUnitType.Floor gives
        // "RoadUnitFloor", so each type has its own pool. Position and rotation are passed as zero
        // because the real local transform, tag and collider are set below from the info.
        GameObject go = Pool.GetInstance().GetGameObject("RoadUnit" + info.Type.ToString(), UnitPrefabs[(int)info.Type], Vector3.zero, Vector3.zero);
        // Parenting comes first so the local position, rotation and scale below are taken relative
        // to the straight.
        go.transform.parent = straight.transform;
        go.transform.localPosition = info.LocalPosition;
        go.transform.localEulerAngles = info.LocalEulerAngles;
        go.transform.localScale = info.LocalScale;
        go.tag = info.Tag;
        BoxCollider box = go.GetComponent<BoxCollider>();
        // A BoxCollider is added only when the template piece had one. When it had none, an
        // existing box is disabled rather than removed, and it is enabled again the next time an
        // info asks for one.
        if (info.isBoxCollider)
        {
            if (box == null)
            {
                box = go.AddComponent<BoxCollider>();
            }
            box.enabled = true;
            box.isTrigger = info.BoxColliderTriger;
        }
        else if (box != null)
        {
            box.enabled = false;
        }
        return go;
    }

    /// <summary>
    /// Makes an empty marker under parent with the template marker's name, tag and local transform;
    /// a null template gives null, and no marker is made.
    /// </summary>
    private GameObject CopyPosition(GameObject parent, GameObject pos)
    {
        if (pos == null)
        {
            return null;
        }
        GameObject go = new GameObject(pos.name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = pos.transform.localPosition;
        go.transform.localEulerAngles = pos.transform.localEulerAngles;
        go.transform.localScale = pos.transform.localScale;
        go.tag = pos.tag;
        return go;
    }

    /// <summary>
    /// Records each template object as data only, turning the presence of a BoxCollider and its
    /// isTrigger into the two flags. A null list adds nothing, and duplicate objects each add an
    /// entry.
    /// </summary>
    private void AddInfos(List<RoadUnitInfo> infos, RoadUnitType type, List<GameObject> gos)
    {
        if (gos == null)
        {
            return;
        }
        foreach (GameObject go in gos)
        {
            BoxCollider box = go.GetComponent<BoxCollider>();
            infos.Add(new RoadUnitInfo()
            {
                Type = type,
                LocalPosition = go.transform.localPosition,
                LocalEulerAngles = go.transform.localEulerAngles,
                LocalScale = go.transform.localScale,
                Tag = go.tag,
                isBoxCollider = box != null,
                BoxColliderTriger = box != null && box.isTrigger
            });
        }
    }
}
