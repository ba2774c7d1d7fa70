using UnityEngine;

/// <summary>
/// 3D主菜单, 开始按钮按下时卷轴背后的光效
/// </summary>
public class Menu : MonoBehaviour
{
    public GameObject JuanZhuBackLight;
}
