/*
 * Drives the in-run NGUI labels: distance and coins are copied every frame from
 * Statistics3d.Instance, the challenge target panel follows RankManager's ChallengeMode, and the
 * DrugCount label is refreshed on demand. Awake publishes the static Instance that the DrugCount
 * setter in DataManager calls back into.
 */
using UnityEngine;

public class GameUIControl : MonoBehaviour
{
    public UILabel Distance;
    public UILabel DragCount;
    public UILabel Coins;
    /// <summary>
    /// 收集任务完成tips
    /// </summary>
	public GameObject TaskFinishTips;
    /// <summary>
    /// 收集任务名称
    /// </summary>
	public UILabel TaskName;
    /// <summary>
    /// 此处应为目标分数
    /// </summary>
    public GameObject ChallengeMeterCount;
    /// <summary>
    /// 动态表示离目标分数的距离
    /// </summary>
    public UILabel ChallengeMeter;
    public static GameUIControl Instance;



    void Awake()
    {
        Instance = this;
        UpdateDrugCount();

        Debug.Log("Current Drug Count is" + DataManager.DrugCount);
    }




    /// <summary>
    /// Checked only on enable, so changing ChallengeMode while this object stays active has no
    /// effect here until it is enabled again.
    /// </summary>
    void OnEnable()
    {
        if (RankManager.Instance.ChallengeMode)
            ChallengeMeterCount.SetActive(true);
        else
            ChallengeMeterCount.SetActive(false);


    }


    void Update()
    {
        Distance.text = Statistics3d.Instance.CurrentMeter.ToString();
        Coins.text = Statistics3d.Instance.CurrentGoldCount.ToString();


        // surplusFraction is written only in challenge mode; otherwise the label keeps its last
        // text.
        if (RankManager.Instance.ChallengeMode)
            ChallengeMeter.text = RankManager.Instance.surplusFraction.ToString();
        
    }

    public void UpdateDrugCount()
    {
        DragCount.text = DataManager.DrugCount.ToString();
    }

    public void ShowTaskFinishTips(string taskName)
    {
        // A tip already showing wins. A second task name is dropped, not queued, until
        // HideTaskFinishTips runs.
        if (!TaskFinishTips.activeSelf)
        {
            TaskName.text = taskName;
            TaskFinishTips.SetActive(true);
        }
        else
        {
            Debug.Log("Another Task Finish Tips is Showing");
        }
    }

    public void HideTaskFinishTips()
    {
        TaskFinishTips.SetActive(false);
    }
}
