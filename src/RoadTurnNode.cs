using UnityEngine;

/// <summary>
/// 弯道或三岔路口上的节点, 记录通往左右两边的直道
/// </summary>
public class RoadTurnNode : MonoBehaviour
{
    public GameObject LeftStraight;
    public GameObject RightStraight;
}
