/*
 * Reset writes DataManager's drug count into the label and shows the activation tip only when
 * actived is false.
 */
using UnityEngine;

/// <summary>
/// 复活询问界面: 显示剩余的复活药, 游戏未激活时显示激活提示
/// </summary>
public class ReviveForm : MonoBehaviour
{
    public UILabel DrugCount;
    public GameObject ActivateTip;

    public void Reset(bool actived)
    {
        DrugCount.text = DataManager.DrugCount.ToString();
        ActivateTip.SetActive(!actived);
    }
}
