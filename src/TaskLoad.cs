/*
 * Binds up to four daily task panels to TaskMsgBase components whose names depend on
 * DataManager.SaveDayOfWeek, then keeps each panel in step with its task every frame. Awake gives
 * each panel's TaskMsg its task, writes the name label and parents a drug or gold icon. Start
 * caches the reward button, unfinished sprite and three count labels in arrays indexed like
 * TaskInstance. Update shows either the button or the sprite and refreshes the numbers. The name
 * is rebuilt from SaveDayOfWeek in Awake, Start and each Update, so a change to that value after
 * Awake makes Update read different components than Awake bound.
 */
using UnityEngine;

public class TaskLoad : MonoBehaviour {

    public GameObject[] TaskInstance;

    public Player player;


    private UIButton[] TaskBtn;
    private UISprite[] TaskUISprite;
    private UILabel[] CurrentCount;
    private UILabel[] TargetCount;
    private UILabel[] RewardCount;

    public GameObject DrugImg;
    public GameObject GoldImg;

    public void Awake()
    {
        for (int i = 0; i < TaskInstance.Length;i++)
        {
            // Example: SaveDayOfWeek 3 and slot 0 give "Task_3_1"; the panel must carry a
            // component of that name.
            string taskname = "Task_"+DataManager.SaveDayOfWeek + "_" + (i+1);
            TaskMsgBase task = (TaskMsgBase)TaskInstance[i].GetComponent(taskname);

            AddToTaskMsg(TaskInstance[i], task);
            AddLabelText(TaskInstance[i], task);

            GameObject img = null;
            // Drug beats gold when both are positive, matching the order in DrawRewardCount.
            if (task.RewardDrugCount > 0)
            {
                img = (GameObject)GameObject.Instantiate(DrugImg);
            }
            else if (task.RewardGoldCount > 0)
            {
                img = (GameObject)GameObject.Instantiate(GoldImg);
            }

            InstantiateGameObject(TaskInstance[i], img, -37f, -0.6f, 0f);
        }
    }

	// Use this for initialization
	public void Start () {

        // Four slots each, so TaskInstance must hold at most four panels.
        TaskBtn = new UIButton[4];
        TaskUISprite = new UISprite[4];
        CurrentCount = new UILabel[4];
        TargetCount = new UILabel[4];
        RewardCount = new UILabel[4];

        for(int i = 0; i < TaskInstance.Length; i++)
        {
            GameObject obj = TaskInstance[i];

            string taskname = "Task_" + DataManager.SaveDayOfWeek + "_" + (i + 1);
            TaskMsgBase task = (TaskMsgBase)TaskInstance[i].GetComponent(taskname);

            //领取奖励按钮
            TaskBtn[i] = task.GetUIButton(obj.transform, "GetRewardButton");

            //未完成任务图标
            TaskUISprite[i] = task.GetUIStateToggleBtn(obj.transform, "UnFinish");

            //奖励个数
            GameObject rewardGroup = obj.transform.Find("x").gameObject;
            RewardCount[i] = task.GetUIlabel(rewardGroup.transform, "rewardnums");

            GameObject progressGroup = obj.transform.Find("per").gameObject;
            TargetCount[i] = task.GetUIlabel(progressGroup.transform, "targetCount");
            CurrentCount[i] = task.GetUIlabel(progressGroup.transform, "currentCount");

        }


	
	}

	// Update is called once per frame
	void Update () {


        for (int i = 0; i < TaskInstance.Length; i++)
        {
            string taskname = "Task_" + DataManager.SaveDayOfWeek + "_" + (i + 1);
            TaskMsgBase task = (TaskMsgBase)TaskInstance[i].GetComponent(taskname);

            // Unfinished shows the sprite, finished shows the button; exactly one is active.
            if (!task.IsFinished)
            {
                TaskBtn[i].gameObject.SetActive(false);
                TaskUISprite[i].gameObject.SetActive(true);
            }
            else
            {
                TaskBtn[i].gameObject.SetActive(true);
                TaskUISprite[i].gameObject.SetActive(false);
            }

            if (task.IsGetReward)
            {
                // Disabled once the reward is taken; this loop never re-enables it.
                TaskBtn[i].isEnabled = false;
            }

            DrawRewardCount(task, RewardCount[i]);

            DrawTaskCount(task, CurrentCount[i], TargetCount[i]);


        }
	}

    /// <summary>
    /// 设置奖品图标的位置 和 其它属性
    /// </summary>
    private void InstantiateGameObject(GameObject parent, GameObject child,
       float x, float y, float z)
    {

        //绑定到父对象上
        child.transform.parent = parent.transform;

        //设置位置
        Vector3 newPos = child.transform.localPosition;
        // Set after parenting, these local values place the icon at (-37, -0.6, 0) with zero
        // rotation and unit scale under the panel.
        newPos.x = x;
        newPos.y = y;
        newPos.z = z;
        child.transform.localPosition = newPos;

        //设置角度
        child.transform.localEulerAngles = Vector3.zero;

        //设置比例
        Vector3 newScale = child.transform.localScale;
        newScale.x = 1f;
        newScale.y = 1f;
        newScale.z = 1f;
        child.transform.localScale = newScale;
    }

    /// <summary>
    /// 刷新奖品数量
    /// </summary>
    private void DrawRewardCount(TaskMsgBase task,UILabel obj)
    {
        if (task.RewardDrugCount > 0)
        {
            obj.text = task.RewardDrugCount + "";
        }
        else if (task.RewardGoldCount > 0)
        {
            obj.text = task.RewardGoldCount + "";
        }
    }

    /// <summary>
    /// 刷新任务完成进度
    /// </summary>
    private void DrawTaskCount(TaskMsgBase task,UILabel current,UILabel target)
    {
        // Cumulative tasks clamp the display at the goal once finished, so 12 of 10 shows 10/10;
        // other tasks show 0/1 or 1/1.
        if (task.IsAddUp)
        {
            if (task.IsFinished)
            {
                current.text = task.TargetCount + "";
                target.text = task.TargetCount + "";
            }
            else
            {
                current.text = task.CurrentCount + "";
                target.text = task.TargetCount + "";
            }
            
        }
        else
        {
            int count = 0;
            if (task.IsFinished)
            {
                count = 1;
            }
            else
            {
                count = 0;
            }
            current.text = count + "";
            target.text = 1 + "";
        }
    }

    private void AddToTaskMsg(GameObject obj,TaskMsgBase task)
    {
        // Links the panel's TaskMsg to this task, so its GetReward pays out only when this task is
        // finished and its reward not yet taken.
        TaskMsg taskmsg = (TaskMsg)obj.GetComponent("TaskMsg");
        taskmsg.currentTask = task;
    }

    private void AddLabelText(GameObject obj,TaskMsgBase task)
    {
        Transform labelName = obj.transform.Find("TaskName");
        UILabel taskName = (UILabel)labelName.GetComponent("UILabel");
        taskName.text = task.TaskName;
    }

   


}
