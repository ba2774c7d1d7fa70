using UnityEngine;

/// <summary>
/// 下一段路的信息
/// </summary>
public class NextRoadInfo : MonoBehaviour {
	
	// 是否需要转向
	public bool IsTurn = false;
	
}
