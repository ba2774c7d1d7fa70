/*
 * Store item kinds with implicit values starting at zero.
 */
using UnityEngine;

public enum StoreItemType
{
    BaoXiang,
    CiTie,
    HongJinBi,
    XueLiang,
}
