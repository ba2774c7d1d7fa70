using UnityEngine;

/// <summary>
/// 暂停与失败界面上的菜单标记
/// </summary>
public class PauseMenu : MonoBehaviour
{
}
