/*
 * Road unit kinds: a few general kinds first, then groups whose ShiQiao, MuQiao and ShiTai
 * prefixes match the ScenceType members, then the ZhuangShi group.
 */
using UnityEngine;

public enum RoadUnitType
{
    BaoXiangPos,
    CiTiePos,
    Floor,
    Revive,
    Coin,

    /// <summary>
    /// Values are implicit, so inserting a member shifts every later number.
    /// </summary>
    ShiQiao_Normals,
    ShiQiao_DuanCen,
    ShiQiao_ShiZhuHua,
    ShiQiao_ShiZhuTiao,
    ShiQiao_ShuZhuang,
    ShiQiao_PinJieDuanCenStart,
    ShiQiao_PinJieDuanCenMiddle,
    ShiQiao_PinJieDuanCenEnd,

    MuQiao_Normals,
    MuQiao_DuanCen,
    MuQiao_BanChe,
    MuQiao_ShuiChe,

    ShiTai_Normal,
    ShiTai_DuanCen,
    ShiTai_ZhuZi,

    ZhuangShi_ShuiSong,
    ZhuangShi_ShuZhuang,
    ZhuangShi_DengTa,
    ZhuangShi_DengLong,
    ZhuangShi_ZhuZi,

}
