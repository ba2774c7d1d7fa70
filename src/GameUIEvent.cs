/*
 * Declares the delegate types for game and UI events. Every one returns void, and each handler
 * receives only the listed arguments, such as an active flag, a new gold total, a slide direction
 * with a position, or a menu event.
 */
using UnityEngine;

public delegate void MoveToStartAim();



public delegate void delegate_GameActived(bool active);

public delegate void delegate_AimYChange();
/// <summary>
/// 翻转的事件
/// </summary>
public delegate void delegate_FallDown();

public delegate void delegate_ShowNumberInAddWayFinished();

public delegate void delegate_TotalGoldCountChange(int newGoldCount);

/// <summary>
/// 改变方向的事件
/// </summary>
/// <param name="newDirection"></param>
public delegate void delegate_ChangeDirection(SlideDirction newDirection, Vector3 pos, bool createturn);

public delegate void delegate_MenuEvent(MenuEvent e);
