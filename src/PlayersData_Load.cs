/*
 * Builds one row per RankManager.PlayersData entry under this object each time it is enabled, and
 * destroys the rows on disable. Each row gets its rank, name and score labels, and its challenge
 * button is kept. A challenge button stays visible only on rows ranked above the current user.
 * Update enables or disables all kept buttons every frame from
 * RankManager.Instance.IsCanChallenge.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayersData_Load : MonoBehaviour 
{
	public GameObject PlayersNode;
	
	private List<ItemData> PlayersData;
	private GameObject[] Players;
	private UIButton[] ChallengeBtn;
	
	/// <summary>
	/// Rows before the user's own row are compared against this default position; it is reset to 11
	/// on each build.
	/// </summary>
	private int currentPositon = 11;
	// Use this for initialization
	void Start () 
	{
		
	}
	void OnDisable() 
	{
		foreach(GameObject player in Players)
			Destroy(player, 0);
	}
	void OnEnable( )
	{
		InitChallengeData();
	}
	private void InitChallengeData()
	{
		PlayersData = RankManager.PlayersData;
		Players = new GameObject[PlayersData.Count];
		ChallengeBtn = new UIButton[PlayersData.Count];
		currentPositon = 11;
		
		for(int I = 0; I < PlayersData.Count; I++)
		{
			GameObject obj = (GameObject)Instantiate(PlayersNode);
		
			//设置父子关系
			InstantiateGameObject(base.gameObject, obj, 0, 220 - I * 95, 0);
			//设置对应值
			UILabel label = GetLabel(obj, "Ranking");
			label.text = PlayersData[I].order.ToString();
			
			label = GetLabel(obj, "PlayerName");
			label.text = PlayersData[I].userName.ToString();
			
			label = GetLabel(obj, "Score");
			label.text = PlayersData[I].score.ToString() + "米";
			
			//挑战按钮
			GameObject challengeBtn = obj.transform.Find("ChallengeBtn").gameObject;
			ChallengeBtn[I] = challengeBtn.GetComponent<UIButton>();
			
			if(PlayersData[I].UserId == DataManager.UserID)
				currentPositon = PlayersData[I].position;
			
			// With positions 1 to 10 and the user at 4, rows 1 to 3 compare against 11 and keep
			// their buttons. Row 4 sets the position to 4 and hides its button, and every later
			// row hides its button too.
			if(currentPositon <= PlayersData[I].position)
				challengeBtn.SetActive(false);
			
			Players[I] = obj;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(RankManager.Instance.IsCanChallenge)
			SetBtnListEnable(ChallengeBtn, true);
		else
			SetBtnListEnable(ChallengeBtn, false);
		
	}
	private void SetBtnListEnable(UIButton[] btnList, bool isEnabled)
	{
		foreach(UIButton btn in btnList)
			btn.isEnabled = isEnabled;
	}
	
	private UIButton GetButton(GameObject parent, string compoName)
	{
		Transform trans = parent.transform.Find(compoName);
		return trans.GetComponent<UIButton>();
	}
	
	private UILabel GetLabel(GameObject parent, string compoName)
	{
		Transform trans = parent.transform.Find(compoName);
		return trans.GetComponent<UILabel>();
	}
	private void InstantiateGameObject(GameObject parent, GameObject child, float x, float y, float z)
	{
		child.transform.parent = parent.transform;
		
		Vector3 pos = child.transform.localPosition;
		pos.x = x;
		pos.y = y;
		pos.z = z;
		child.transform.localPosition = pos;
		
		// Rotation and scale are reset after parenting so the row takes no rotation or size from
		// the parent's transform.
		child.transform.localEulerAngles = Vector3.zero;
		
		Vector3 scale = child.transform.localScale;
		scale.x =1 ;
		scale.y = 1;
		scale.z = 1;
		child.transform.localScale = scale;
	}
}
