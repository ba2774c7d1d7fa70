using UnityEngine;

/// <summary>
/// 直道上的一块路面构件: 类型, 相对直道的位置, 角度, 缩放, 标签和碰撞体
/// </summary>
public class RoadUnitInfo
{
    public RoadUnitType Type;
    public Vector3 LocalPosition;
    public Vector3 LocalEulerAngles;
    public Vector3 LocalScale;
    public string Tag;
    public bool isBoxCollider;
    public bool BoxColliderTriger;
}
