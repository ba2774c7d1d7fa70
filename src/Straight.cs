/*
 * A straight road segment. It builds its contents from RoadInfos over several frames, then resets
 * its coins and may place a magnet and a treasure box. Start launches ActiveRoad, which passes
 * each RoadInfos entry to RoadUnitConfig.InitGameObject and records the result in
 * ChildrensComponent. ResetAll runs once loading is done. Items placed by ResetBaoXiangCitie are
 * appended to the same list. UnloadRoad hands everything in that list back to Pool a few at a time
 * before destroying the segment.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Straight : MonoBehaviour 
{
	private StoreManager StoreMgrIns = null;
	public StraightUsage Usage;
	public List<GameObject> PlayerRevivePosition;
	public List<Coin> Coins;
	public GameObject Item_BaoXiangPosition;
	public GameObject Item_CiTiePosition;
	
	// /////////////////////////
	//石桥经常出现的
	// /////////////////////////
	public List<GameObject> ShiQiao_Normals;
	public List<GameObject> ShiQiao_DuanCen;
	public List<GameObject> ShiQiao_ShiZhuTiao;
	public List<GameObject> ShiQiao_ShiZhuHua;
	public List<GameObject> ShiQiao_ShuZhuang;
	public List<GameObject> ShiQiao_PinJieDuanCenStart;
	public List<GameObject> ShiQiao_PinJieDuanCenMiddle;
	public List<GameObject> ShiQiao_PinJieDuanCenEnd;
	
	// /////////////////////////
	//木桥经常出现的
	// /////////////////////////
	public List<GameObject> MuQiao_Normals;			// 普通桥面
	public List<GameObject> MuQiao_DuanCen;			// 断层
	public List<GameObject> MuQiao_ShuiChe;			// 水车
	public List<GameObject> MuQiao_BanChe;			// 板车
	
	// /////////////////////////
	//石台经常出现的
	// /////////////////////////
	public List<GameObject> ShiTai_Normal;
	public List<GameObject> ShiTai_DuanCen;
	public List<GameObject> ShiTai_ZhuZi;
	
	// /////////////////////////
	//装饰
	// /////////////////////////
	public List<GameObject> ZhuangShi_HeHua;
	public List<GameObject> ZhuangShi_DengTa;
	public List<GameObject> ZhuangShi_ShuiSong;
	public List<GameObject> ZhuangShi_ZhuZi;
	public List<GameObject> ZhuangShi_ShuZhuang;
	public List<GameObject> ZhuangShi_DengLong;
	
	// /////////////////////////
	// 地板上的所有障碍物
	// /////////////////////////
	public List<GameObject> FloorBarriers;
	
	public Straight PrefabStraight;
	
	public int CurrentLoadIndex;
	public int StraightLength = 95;
	
	public List<RoadUnitInfo> RoadInfos;
	
	public GameObject BaoXiang;
	public GameObject CiTie;
	
	private SystemControl SystemControlIns;
	
	private float currentangle = 0.0f;
	
	public List<GameObject> ChildrensComponent = null;
	
	public int ActiveTimes = 8;
	public int CurrentActiveIndex = 0;
	public int ActivePerFrame = 0;
	
	// 装入激活了么
	public bool Actived = true;
	
	void Start () 
	{
		ChildrensComponent = new List<GameObject>();
		StartCoroutine(ActiveRoad());
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// Segments moved below y = -100 skip the per-frame work.
		if(transform.position.y < -100.0f)
			return;
		if(Coins != null)
		{
			currentangle += Time.smoothDeltaTime * 100.0f;
			if(currentangle > 360.0f)
			{
				// Keeps the angle within one turn. For example, 365 becomes 5.
				currentangle = currentangle % 360.0f;
			}
			
			for(int i = 0;i<Coins.Count;i++)
			{
			}
		}
	}
	
	public IEnumerator ActiveRoad()
	{
		RoadUnitConfig config = RoadUnitConfig.Instance;
		// 不要每个都进行协程, 感觉这样太浪费时间了
		int batchSize = Math.Max(1, RoadInfos.Count / 5);
		
		// Segments of length 50 or less create all units at once and wait 0.02 s a single time.
		// Longer ones wait after every batchSize-th unit, counting from the first. For example, 23
		// infos give a batchSize of 4 and waits after units 0, 4, 8, 12, 16 and 20. With fewer
		// than 5 infos, batchSize is 1 and every unit waits.
		if(StraightLength <= 50)
		{
			for(int i = 0;i<RoadInfos.Count;i++)
			{
				GameObject gobj = config.InitGameObject(this,RoadInfos[i]);
				ChildrensComponent.Add(gobj);
			}
			yield return new WaitForSeconds(0.02f);
		}
		else
		{
			
			for(int i = 0;i<RoadInfos.Count;i++)
			{
				GameObject gobj = config.InitGameObject(this,RoadInfos[i]);
				ChildrensComponent.Add(gobj);
				if(i % batchSize == 0)
				{
					yield return new WaitForSeconds(0.02f);
				}
			}	
		}
		// ResetAll runs only after every unit exists, so the coins and item markers it uses are
		// already in place.
		ResetAll();
	}
	
	public void UnloadRoad()
	{
		StartCoroutine(DeActiveRoad());
	}
	
	/// <summary>
	/// Waits 0.03 s after each even index, so 10 children take 5 waits. The pickup items are in
	/// ChildrensComponent too, so they also go back to the pool before the segment is destroyed.
	/// </summary>
	public IEnumerator DeActiveRoad()
	{
		Pool pool = Pool.GetInstance();
		for(int i = 0;i<ChildrensComponent.Count;i++)
		{
			pool.FreeGameObject(ChildrensComponent[i]);
			if(i % 2 == 0)
			{
				yield return new WaitForSeconds(0.03f);
			}
		}

		Destroy(this.gameObject);
	}
	
	public void ResetAll()
	{
		CurrentActiveIndex = 0;
		Actived = false;
		// Integer division: 20 infos give 2, and fewer than 8 give 0.
		ActivePerFrame = RoadInfos.Count / ActiveTimes;
		
		if(StoreMgrIns == null)
		{
			StoreMgrIns = StoreManager.GetInstance();
			// Without a StoreManager, the coins and items keep whatever state they had.
			if(StoreMgrIns == null)
			{
				return;
			}
		}
		if(Coins != null)
		{
			// Coin values cycle through the first six entries of the config, so the seventh coin
			// takes golds[0] again. The array therefore needs at least six entries once there are
			// six or more coins.
			int[] golds = StoreMgrIns.GetRedGoldConfig();
			int index = 0;
			for(int i = 0;i<Coins.Count;i++)
			{
				Coin coin = Coins[i];
				coin.Reset(golds[index]);
				index++;
				if(index >= 6)
					index = 0;
			}
		}
		
		ResetBaoXiangCitie();
	}
	
	private void ResetBaoXiangCitie()
	{
		if(SystemControlIns == null)
		{
			SystemControlIns = SystemControl.Instance;
			if(SystemControlIns == null)
			{
				return;
			}
		}
		Pool pool = Pool.GetInstance();
		bool gameActived = DataManager.IsActived;
		
		// 装备磁铁的位置
		if(Item_CiTiePosition != null)
		{
			int uplimitXueJia, uplimitCiTie, coolminus;
			StoreMgrIns.GetCiTieInfo(out uplimitXueJia, out uplimitCiTie, out coolminus);
			// The store value is a percent chance. Before the game is activated, a flat 50 % is
			// used instead.
			bool isactive = GetProbability(uplimitCiTie);
			if(!gameActived)
			{
				isactive = GetProbability(50);
			}
			// An item is placed only when none is held yet. Adding it to ChildrensComponent makes
			// DeActiveRoad return it to the pool.
			if(isactive && CiTie == null)
			{
				GameObject citie = pool.GetGameObject("STOREITEM_CITIE", SystemControlIns.CiTie, Vector3.zero, Vector3.zero);
				if(!citie.activeSelf)
				{
					citie.SetActive(true);
				}
				citie.transform.parent = this.gameObject.transform;
				citie.transform.localPosition = Item_CiTiePosition.transform.localPosition;
				citie.transform.localEulerAngles = Item_CiTiePosition.transform.localEulerAngles;
				CiTie = citie;
				ChildrensComponent.Add(citie);
			}
		}
		else if(CiTie != null)
		{
			CiTie.SetActive(false);
			CiTie = null;
		}
		
		// 装备宝箱的位置
		if(Item_BaoXiangPosition != null)
		{
			int uplimitBaoXiang, coolminus;
			StoreMgrIns.GetBaoXiangInfo(out uplimitBaoXiang, out coolminus);
			bool isactive = GetProbability(uplimitBaoXiang);
			if(!gameActived)
			{
				isactive = GetProbability(50);
			}
			if(isactive && BaoXiang == null)
			{
				GameObject baoxiang = pool.GetGameObject("STOREITEM_BaoXiang", SystemControlIns.BaoXiang, Vector3.zero, Vector3.zero);
				if(!baoxiang.activeSelf)
				{
					baoxiang.SetActive(true);
				}
				baoxiang.transform.parent = this.gameObject.transform;
				baoxiang.transform.localPosition = Item_BaoXiangPosition.transform.localPosition;
				baoxiang.transform.localEulerAngles = Item_BaoXiangPosition.transform.localEulerAngles;
				ChildrensComponent.Add(baoxiang);
				BaoXiang = baoxiang;
			}
		}
		else if(BaoXiang != null)
		{
			BaoXiang.SetActive(false);
			BaoXiang = null;
		}
	}
	
	// Gets the probability.
	// 随机产生出一个0到100之闲的数, 这个数落到probability当中了没有
	// 落到里边, 那么就激活这个东西
	private bool GetProbability(int probability)
	{
		// The integer Range excludes 100, so total is 0–99. A probability of 30 succeeds for
		// totals 0–29, or 30 % of the time. A value of 0 or less never succeeds, and 100 or more
		// always does.
		int total = UnityEngine.Random.Range(0,100);
		if(total < probability)
		{
			return true;
		}
		return false;
	}
}
