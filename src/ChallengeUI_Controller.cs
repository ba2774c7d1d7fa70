/*
 * On enable, clears the cached player list and either opens the name input on a first challenge or
 * asks RankManager to refresh the leaderboard. Each frame it copies the cooldown text and the
 * remaining challenge count into labels found in Start.
 */
using UnityEngine;

/// <summary>
/// 挑战UI控制
/// </summary>
public class ChallengeUI_Controller : MonoBehaviour {
	
	public GameObject InputFrame;
	
	public GameObject SuccessFrame;

	public GameObject PlayersContainer;

	public GameObject ChallengeTop;

	private GameObject RemindDot;

	private UILabel Clock;

	private UILabel ChallengeTimes;
   
	void Start () {

		Transform challengeClock = ChallengeTop.transform.Find ("ChallengeClock");
		
		Clock = challengeClock.transform.GetComponent<UILabel>();
		
		Transform challengeTimes = ChallengeTop.transform.Find ("ChallengeTimes");
		
		ChallengeTimes = challengeTimes.transform.GetComponent<UILabel>();

	}

	//on enable
	void OnEnable()
	{
		
		// Clearing the list here means the leaderboard must be fetched again before it is read.
		RankManager.PlayersData = null;

		if (DataManager.IsFirstChallenge)
		{
			InputFrame.SetActive(true);
		}
		else
		{
		    UpdateChallenge();
		}
	}


	/// <summary>
	/// 刷新挑战数据
	/// </summary>
	private void UpdateChallenge()
	{
        RankManager.Instance.UpdateChallengeTop();
	}

	// Update is called once per frame
	void Update () {
		// A null clock string leaves the label with its previous text.
		if (RankManager.Instance.ClockTime != null)
		{
			Clock.text = RankManager.Instance.ClockTime;
		}

		ChallengeTimes.text = DataManager.ChallengeTimes.ToString();
	}
}
