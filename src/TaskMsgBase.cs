/*
 * Base component for the task classes: a subclass fills the public fields in Init,
 * TaskFinishedFunc compares one Player counter with TargetCount and marks the task finished, and
 * GetRewardFunc adds RewardGoldCount and RewardDrugCount to the DataManager totals. Both flags are
 * stored in PlayerPrefs as text, under keys that end in ID.
 */
using UnityEngine;

public class TaskMsgBase : MonoBehaviour {

	public bool IsGetReward;
	public bool IsFinished;
	public static bool LogTaskValue = true;
	public bool IsAddUp;
	public int ID;
	public int TargetCount;
	public int CurrentCount;
	public int RewardGoldCount;
	public int RewardDrugCount;
	public string TaskName;




	void Awake()
	{
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// childName is passed to Transform.Find, so that child must exist under parent. The component
	/// is then fetched by its type name and cast.
	/// </summary>
	public UIButton GetUIButton(Transform parent, string childName)
	{
		var child = parent.Find (childName);
		return (UIButton)child.GetComponent ("UIButton");
	}

	public UISprite GetUIStateToggleBtn(Transform parent, string childName)
	{
		var child = parent.Find (childName);
		return (UISprite)child.GetComponent ("UISprite");
	}

	public UILabel GetUIlabel(Transform parent, string childName)
	{
		var child = parent.Find (childName);
		return (UILabel)child.GetComponent ("UILabel");
	}

	protected Player GetPlayer()
	{
		var go = GameObject.Find ("Player");
		return (Player)go.GetComponent ("Player");
	}

	//增加金币数
	protected void GetGoldReward(int count)
	{
		DataManager.TotalGoldCount += count;
	}

	//增加药水
	protected void GetDrugReward(int count)
	{
		DataManager.DrugCount += count;
	}


	public void SaveBoolValue(string key, bool value)
	{
		PlayerPrefs.SetString(key,value.ToString());
	}
	/// <summary>
	/// Reads text written by SaveBoolValue. Only the exact "True" that bool.ToString gives for true
	/// returns true, so a missing key or any other text yields false.
	/// </summary>
	public bool LoadBoolValue(string key)
	{
		string str = PlayerPrefs.GetString (key);
		if (str == "True") {
			return true;
		} else  {
		
			return false;
		}
	}

	public virtual void GetRewardFunc()
	{
	}

	public virtual void TaskFinishedFunc(Player player)
	{
	}


	/// <summary>
	/// Until a subclass runs this, every field is zero. TargetCount 0 lets any non-negative counter
	/// pass, and the saved keys would end in 0.
	/// </summary>
	public virtual void Init()
	{
	}
}
