/*
 * Holds a scene's road prefabs, grouped by road type and by transition, and picks the next road
 * type at random from those its flags enable. Start fills EnableTypes in the order ShiQiao,
 * MuQiao, ShiTai.
 */
using UnityEngine;
using System.Collections;

public class ScenceCfg : MonoBehaviour {
	
	public bool EnableShiQiao = false;		// 能否生产石桥段
	public bool EnableShiTai = false;		// 能否生产石台段
	public bool EnableMuQiao = false;		// 能否生产木桥段
	
	/**
	 * 过渡路段.
	 */
	public GameObject[] Transition_ShiQiaoToMuQiao;		// 石桥到木桥
	public GameObject[] Transition_ShiQiaoToShiTai;		// 石桥到石台
	public GameObject[] Transition_MuQiaoToShiQiao;		// 木桥到石桥
	public GameObject[] Transition_ShiTaiToMuQiao;		// 石台到木桥
	public GameObject[] Transition_ShiTaiToShiQiao;		// 石台到石桥
	
	/**
	 * 石桥
	 */
	public GameObject[] ShiQiaoRoads;
	
	/**
	 * 石台
	 */
	public GameObject[] ShiTaiRoads;
	
	/**
	 * 木桥(水面)
	 */
	public GameObject[] MuQiaoRoads;
	
	public GameObject ShiQiao_T1;
	public GameObject MuQiao_T1;
	public GameObject ShiTai_T1;
	
	private ArrayList EnableTypes = null;
	void Start()
	{
		EnableTypes = new ArrayList();
		if(EnableShiQiao)
		{
			EnableTypes.Add(ScenceType.ShiQiao);
		}
		
		if(EnableMuQiao)
		{
			EnableTypes.Add(ScenceType.MuQiao);
		}
		
		if(EnableShiTai)
		{
			EnableTypes.Add(ScenceType.ShiTai);
		}
	}
	
	/**
	 * @brief 获取可获取的场景类型
	 * @return 返回可获取的类型
	 */
	private int previousindex = -1;
	/// <summary>
	/// A repeat of the previous pick is rerolled once, so repeats become less likely but still
	/// happen. With two types enabled, a repeat has a 1/4 chance. With no flag set, len is 0 and
	/// indexing the empty list throws.
	/// </summary>
	public ScenceType GetNextScenceType()
	{
		int len = EnableTypes.Count;
		int index = Random.Range(0,len);
		if(previousindex == index)
		{
			index = Random.Range(0,len);
		}
		previousindex = index;
		return (ScenceType)EnableTypes[index];
	}
	
	
}
