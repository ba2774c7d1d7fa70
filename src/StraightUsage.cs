using UnityEngine;

/// <summary>
/// 直线的用途
/// </summary>
public enum StraightUsage
{
    None,
    O,
    Z,


    
}
