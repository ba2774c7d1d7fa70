/*
 * Each frame with a touch, the first touch's phase sets EventState, and the CharacterController on
 * this object is moved toward the world point under that finger, at depth 10 from MenuCamera.
 * ClickEvent handlers then get this component, so they see the pointer already moved. After an Up
 * the pointer is moved back toward the camera's position.
 */
using UnityEngine;

/// <summary>
/// 3D菜单按钮的触摸: 把标签为CLICK的触点(带CharacterController)移到手指所在的位置,
/// 按钮的触发器就知道触点进出, 同时发出按下, 移动, 抬起的ClickEvent
/// </summary>
public class MenuEvent : MonoBehaviour
{
    public static event delegate_MenuEvent ClickEvent;
    public MenuEventState EventState;
    public Camera MenuCamera;
    private const float Depth = 10f;
    private CharacterController Pointer;

    void Update()
    {
        // With no touch, EventState keeps its last value and the pointer stays where it was.
        if (Input.touchCount == 0)
        {
            return;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            EventState = MenuEventState.Down;
        }
        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            EventState = MenuEventState.Up;
        }
        else
        {
            EventState = MenuEventState.Move;
        }
        if (Pointer == null)
        {
            Pointer = GetComponent<CharacterController>();
        }
        Vector3 target = MenuCamera.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, Depth));
        Pointer.Move(target - transform.position);
        if (ClickEvent != null)
        {
            ClickEvent(this);
        }
        if (EventState == MenuEventState.Up)
        {
            // 手指抬起, 触点回到摄像机处, 离开所有按钮
            Pointer.Move(MenuCamera.transform.position - transform.position);
        }
    }
}
