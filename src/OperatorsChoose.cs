/*
 * SetOP shows only the object whose string matches op exactly (e.g. "ChinaUnicom") and hides the
 * other two; any other string hides all three.
 */
using UnityEngine;

/// <summary>
/// 计费界面按运营商显示: 移动, 联通, 电信各自的支付说明
/// </summary>
public class OperatorsChoose : MonoBehaviour
{
    public GameObject chinaMobile;
    public GameObject chinaUnicom;
    public GameObject chinaTelecom;

    public void SetOP(string op)
    {
        chinaMobile.SetActive(op == "ChinaMobile");
        chinaUnicom.SetActive(op == "ChinaUnicom");
        chinaTelecom.SetActive(op == "ChinaTelecom");
    }
}
