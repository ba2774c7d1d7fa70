/*
 * Keeps one persistent RankManager component that sends form POSTs to the leaderboard endpoints,
 * parses their JSON replies and runs two second-based timers. Each request method starts the POST
 * coroutine and records which request is outstanding in businessType. POST sets postState to
 * Transfer, then to GetData with the raw reply text in result, or to Fail. The matching parse
 * method then turns that text into Success or Fail and fills errorMsg or the data fields. Reset
 * clears this state and restores the timeout budget, which PostTimeOut counts down once per
 * observed change of the wall-clock second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using WyrmTale;
using System;


/// <summary>
/// 比赛请求 脚本控制
/// </summary>
public class RankManager : MonoBehaviour
{
    /// <summary>
    /// Records which request is in flight so the reply in result can be handed to the matching
    /// parse method; Reset sets it to free.
    /// </summary>
    public enum BusinessType     //业务类型
    {
        initPlayerId,       //注册登陆
        uplodFraction,      //上传分数
        updateChallengeTop, //更新排行榜信息
        challengeReward,    //领取奖励
        playersRemind,      //红点提示
        playersLottery,     //领取抽奖
        free
    } 
    /// <summary>
    /// A request moves from Empty to Transfer, then to GetData or Fail in POST, then to Success or
    /// Fail in a parse method or PostTimeOut.
    /// </summary>
    public enum PostState     //请求状态
    {
        Empty,
        Fail,
        Success,
        Transfer,  //进行中
        GetData    //数据部门获取成功
    }

    /// <summary>
    /// Number of second ticks PostTimeOut allows before it forces Fail; Reset and the timeout
    /// branch restore TimingSecond to this value.
    /// </summary>
    const int LimitSecond = 8;//超时时间限制 (单位 秒)
    /// <summary>
    /// Sent as the count field when requesting the leaderboard.
    /// </summary>
    int PlayerCount = 10;//请求的玩家数量


    private static RankManager instance;
    /// <summary>
    /// Set by Awake or by Initialize, so a component placed in a scene stops Initialize from
    /// creating a second object.
    /// </summary>
    private static bool initialized = false;
    public string result;
    public bool ChallengeMode = false;//挑战模式

    public float mJindu = 0;//下拉进度
    public string errorMsg;//请求错误信息
    public string ClockTime;//倒计时文本（单位min:sec）
    public bool IsCanChallenge = false;//能否开始新的挑战
    public bool IsCanGetReward = false;//顶部红包是否显示
    public bool IsGameSuccess = false;//挑战是否成功
    public bool IsSuccessUpLoad = false;//是否成功上传分数
    public int Fraction = 0;//当前的分数
    public int surplusFraction = 0;//还需追加的分数
    public int surplusTime = 0;//挑战剩余时间
    public int lotteryRewardType = 0;//抽奖奖品类型

    public static List<ItemData> PlayersData;//从数据库请求到的玩家信息
    public RewardItem playerRewardItem;//当前玩家在排行榜中所得的奖励

    public BusinessType businessType;//业务类型变量
    public PostState postState;//请求的状态

    /// <summary>
    /// Last DateTime.Now.Second value seen by PostTimeOut; it is kept apart from lastSecond so the
    /// two timers tick independently.
    /// </summary>
    int Second = 0;
    /// <summary>
    /// Only Reset and the timeout branch set this back to LimitSecond.
    /// </summary>
    public int TimingSecond;//计时 
    int ClockSecond = 0;//倒计时
    int lastSecond = 0;

    #region 运行逻辑
    //程序初始化
    public static RankManager Instance
    {
        get
        {
            Initialize();
            return instance;
        }
    }
    
    void Awake()
    {
        // The most recently awakened component becomes the instance, and DontDestroyOnLoad keeps
        // it across scene loads.
        instance = this;
        initialized = true;
        DontDestroyOnLoad(this);
    }
    
    static void Initialize()
    {
        if (!initialized)
        {
            // In edit mode nothing is created and initialized stays false, so the getter returns
            // the current instance, and a later call in play mode can still create the object.
            if (!Application.isPlaying)
                return;
            
            initialized = true;
            var obj = new GameObject("RankManager");
            // AddComponent runs Awake at once, which assigns instance and initialized again to the
            // same values.
            instance = obj.AddComponent<RankManager>();
        }
    }

    /// <summary>
    /// 初始化玩家
    /// </summary>
    public void InitPlayerID()
    {
        string imei = PrineRix.Intance().GetIMEI();//设备号
        string nickname = DataManager.UserName;//玩家昵称

        //注册成功返回玩家ID
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("imei", imei);
        post.Add("nickname", nickname);
        // POST runs synchronously up to its first yield, so postState is already Transfer when
        // businessType is set on the next line.
        StartCoroutine(POST(HttpConfigs.Instance.PlayersArchive, post));
        businessType = BusinessType.initPlayerId;//更改业务类型
    }
    public void ParsePlayerID(string jsonstr)//获取登陆接口请求下来的玩家数据
    {  
        JSON js = new JSON();
        js.serialized = jsonstr;
        // A status of 0 means failure; any other value is treated as success.
        int _status = js.ToInt("status");

        print(jsonstr);
        if (_status == 0)//请求玩家数据失败
        {
            int _errorCode = js.ToInt("errorCode");
            // Maps errorCode 0 to a server error and 1 to a sensitive word; any other code is
            // reported as a duplicate nickname.
            if (_errorCode == 0) errorMsg = "服务器出错,请稍后重试";
            else if (_errorCode == 1) errorMsg = "包含敏感词";
            else errorMsg = "已存在的昵称";
            postState = PostState.Fail;//请求失败
        }
        else
        {
            string _id = js.ToString("id");
            // Later requests send DataManager.UserID as their id, so registration has to succeed
            // before them.
            DataManager.UserID = _id;
            postState = PostState.Success;
        }
    }

    /// <summary>
    /// 上传玩家的积分情况
    /// </summary>
    /// <param name="fraction">这一局的积分</param>
    public void UpLoadFraction(int fraction)
    {
        //将这一局的所得的积分上传服务器，返回是否成功
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("id", DataManager.UserID);
        post.Add("fraction", fraction.ToString());
        StartCoroutine(POST(HttpConfigs.Instance.UpdateChallengeFraction, post));
        businessType = BusinessType.uplodFraction;
    }
    public void IsSuccessUpLoadFraction(string jsonstr)      //获取上传积分请求
    {
        JSON js = new JSON();
        js.serialized = jsonstr;
        int _status = js.ToInt("status");
        if (_status == 0)
        {
            int _errorCode = js.ToInt("errorCode");
            // An errorCode of 0 is a server error, and any nonzero code is reported as a score
            // over the limit.
            if (_errorCode == 0)
            {
                print("服务器出错,请稍后重试");
                errorMsg = "服务器出错,请稍后重试";
            }
            else
            {
                print("分数超过上限");
                errorMsg = "分数超过上限";
            }
            postState = PostState.Fail;
        }
        else
        {
            postState = PostState.Success;
        }
    }

    //=========================获取排行榜发送请求部分

    /// <summary>
    /// 更新挑战排行榜
    /// </summary>
    public void UpdateChallengeTop()
    {
        //取得数据记录
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("id", DataManager.UserID);
        post.Add("count", PlayerCount.ToString());
        StartCoroutine(POST(HttpConfigs.Instance.UpdateChallengeTop, post));

        businessType = BusinessType.updateChallengeTop;
    }    
    public void IsSuccessUpLoadChallengeTop(string jsonstr) //获取更新排行榜请求
    {
        JSON js = new JSON();
        js.serialized = jsonstr;
        int _status = js.ToInt("status");
        print(jsonstr);
       

        if (_status == 0)
        {
            print("网络出错...下拉排行榜数据失败");
            errorMsg = "网络出错...下拉排行榜数据失败";
            postState = PostState.Fail;
        }
        else
        {
            print("连接网络成功");
            // The empty list is replaced at once by the parsed list.
            PlayersData = new List<ItemData>();
            PlayersData = ParsePlayerData(js);
            postState = PostState.Success;
        }
    }
    /// <summary>
    /// 分析获取到的玩家数据，生成MAP列表显示
    /// </summary>
    /// <param name="js">json数据</param>
    /// <returns>玩家数据列表</returns>
    public List<ItemData> ParsePlayerData(JSON js)
    {
        bool userInList = false;
        // The top-level order, fraction and minute fields describe the current user, not the
        // listed players.
        int _order = js.ToInt("order");
        int _fraction = js.ToInt("fraction");
        int _minute = js.ToInt("minute");
        surplusTime = _minute;
        DataManager.UserOrder = _order;

        // The current user's own entry, built from the top-level fields and used only when the
        // user is absent from players.
        ItemData userItemData = new ItemData(
            DataManager.UserID,
            11,
            DataManager.UserName,
            _fraction,
            _order);
        List<ItemData> players = new List<ItemData>();

        //遍历每一个玩家
        foreach (JSON player_js in js.ToArray<JSON>("players"))
        {
            string _player_id = player_js.ToString("id");
            string _player_nickName = player_js.ToString("nickname");
            int _player_fraction = player_js.ToInt("fraction");
            int _player_order = player_js.ToInt("order");

            ItemData item = new ItemData(_player_id, _player_nickName, _player_fraction, _player_order);
            players.Add(item);
        }
        // Sorting ascending by order before numbering means position is the 1-based rank in this
        // list. For example, orders 5, 2, 9 sort to 2, 5, 9 and get positions 1, 2, 3.
        BubbleSort(players, players.Count);
        for (int i = 0; i < players.Count; i++)
        {
            int positionIndex = i + 1;
            //设置玩家的排名
            players[i].position = positionIndex;

            //查找当前玩家
            if (players[i].UserId == DataManager.UserID)
            {
                // When the user is found, the copy in the list is kept and userItemData is used
                // only to hold the position.
                userItemData.position = positionIndex;
                userInList = true;
            }
        }
        //如果用户不在列表之中将玩家插入列表尾部
        if (!userInList)
        {
            // The appended entry keeps whatever position its constructor gave it, because the loop
            // never reached it.
            players.Add(userItemData);
        }

        return players;
    }
    /// <summary>
    /// Sorts the first N entries in place by ascending order. Only strictly smaller orders are
    /// swapped, so entries with equal orders keep their relative order. A pass with no swaps ends
    /// the sort early, and N of 0 or 1 does nothing.
    /// </summary>
    void BubbleSort(List<ItemData> A, int N)//冒泡排序
    {
        for (int i = 0; i < N - 1; i++)
        {
            bool swapped = false;
            for (int j = 1; j < N - i; j++)
            {
                if ((A[j].order < A[j - 1].order))
                {
                    ItemData temp = A[j - 1];
                    A[j - 1] = A[j];
                    A[j] = temp;
                    swapped = true;
                }
            }
            if (!swapped)
                return;
        }
    }

    /// <summary>
    /// 挑战成功之后领取报酬
    /// </summary>
    public void ChallengeReward()
    {
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("id", DataManager.UserID);
        StartCoroutine(POST(HttpConfigs.Instance.ChallengeReward, post));

        businessType = BusinessType.challengeReward;
    }

    public void IsSuccessChallengeReward(string jsonstr)  //获取领取奖励请求
    {
        JSON js = new JSON();
        js.serialized = jsonstr;
        int _status = js.ToInt("status");
        // The reward fields are read before the status is checked, but they are only stored on
        // success.
        var _rewardObj = js.ToJSON("reward");
        int _rewardMoney = _rewardObj.ToInt("money");
        int _rewardGanoderma = _rewardObj.ToInt("ganoderma");
        if (_status == 0)
        {
            postState = PostState.Fail;
            print("网络出错...领取奖励失败");
            errorMsg = "网络出错...领取奖励失败";
        }
        else
        {
            postState = PostState.Success;
            print("领取奖励成功");
            // playerRewardItem is a struct field, so setting its members here changes the field
            // itself.
            playerRewardItem.money = _rewardMoney;
            playerRewardItem.drug = _rewardGanoderma;
        }
    }


    /// <summary>
    /// 判断是否有奖励可领取
    /// </summary>
    public void PlayersRemind()
    {
        Dictionary<string, string> post = new Dictionary<string, string>();
        string UserID = DataManager.UserID;
        post.Add("id", UserID);
        print(UserID);
        StartCoroutine(POST(HttpConfigs.Instance.PlayersRemind, post));

        businessType = BusinessType.playersRemind;
    }

    public void IsSuccessPlayersRemind(string jsonstr) //获取红点提示是否有奖励请求
    {
        JSON js = new JSON();
        js.serialized = jsonstr;
        int _status = js.ToInt("status");

        if (_status == 0)
        {
            print("网络出错...判断是否有奖励可领取失败");
            postState = PostState.Fail;
        }
        else
        {
            int _reward = js.ToInt("reward");
            // A reward value of 0 is reported as Fail, so Success here means a reward is waiting
            // to be claimed.
            if (_reward == 0)
            {
                print("无奖励可领取");
                postState = PostState.Fail;
            }
            else
            {
                print("有奖励可领取");
                postState = PostState.Success;
            }
        }
    }
    
    /// <summary>
    /// 领取7日登陆抽奖奖励
    /// </summary>
    public void PlayersLottery()
    {
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("id", DataManager.UserID);
        StartCoroutine(POST(HttpConfigs.Instance.PlayersLottery, post));
        businessType = BusinessType.playersLottery;
    }
    public void IsSuccessGetLottery(string jsonstr)
    {
        JSON js = new JSON();
        js.serialized = jsonstr;
        int _status = js.ToInt("status");
        if (_status == 0)//服务器出错
        {
            print("网络出错...判断是否有奖励可领取失败");
            postState = PostState.Fail;
        }
        else
        {
            // The raw reward integer is stored as the prize type for the caller to interpret.
            lotteryRewardType = js.ToInt("reward");
            print(lotteryRewardType);
            postState = PostState.Success;
        }
    }


    public IEnumerator POST(string url, Dictionary<string, string> post)
    {
        // Set before the first yield, so callers see Transfer as soon as StartCoroutine returns.
        postState = PostState.Transfer;
        //如果发送请求过程中出现错误,设置为Fail,返回
        print("-----HttpMethod--------------IEnumerator POST(string url, Dictionary<string, string> post)--------------");
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }

        WWW www = new WWW(url, form);
        // Suspends until the request finishes, so mJindu is read after completion.
        yield return www;
        mJindu = www.progress;
        // Only transport errors are caught here; a reply with status 0 still reaches GetData and
        // is handled by the parse methods.
        if (www.error != null)//错误
        {
            print("error is :" + www.error);
            postState = PostState.Fail;
            result = www.error;
            errorMsg = "连接网络失败";
        }
        else//成功
        {
            print("request ok : " + www.text);

            // GetData means the reply text is in result and has not yet been parsed.
            postState = PostState.GetData;
            result = www.text;
        }
    }

    /// <summary>
    /// 重置排行榜请求数据状态
    /// </summary>
    public void Reset()
    {
        result = null;
        postState = PostState.Empty;
        businessType = BusinessType.free;
        mJindu = 0;

        // Restores the full timeout budget for the next request.
        TimingSecond = LimitSecond;
    }

    /// <summary>
    /// 超时等待过度动画随时间更新
    /// </summary>
    public void PostTimeOut()
    {
        // Only the second-of-minute is compared, so calling this every frame takes one tick per
        // second change. Calls made exactly a multiple of 60 seconds apart see the same value and
        // do not tick.
        int newSecond = DateTime.Now.Second;
        if (newSecond != Second)
        {
            Second = newSecond;
            TimingSecond--;

            // With LimitSecond 8 and TimingSecond reset to 8, the eighth observed second change
            // reaches 0 and marks the request Fail.
            if (TimingSecond == 0)//计时结束停止动画，关闭过度界面
            {
                // Restarts the budget so another wait can be timed without calling Reset.
                TimingSecond = LimitSecond;
                postState = PostState.Fail;
                errorMsg = "连接网络失败";
            }
        }
    }
    #endregion

    #region 数据逻辑

    /// <summary>
    /// 重设倒计时
    /// </summary>
    /// <param name="second">倒计时值</param>
    public void ResetClock(int second)
    {
        // The value is in seconds; each ClockWorking call takes one second off it.
        ClockSecond = second;
    }
    public void ClockWorking()
    {
        ClockSecond -= 1;
        // A one-digit seconds part gets a leading zero. For example, 125 shows as 2:05, 600 as
        // 10:00 and 130 as 2:10.
        if ((ClockSecond % 60).ToString().Length == 1)
        {
            Instance.ClockTime = ClockSecond / 60 + ":" + 0 + ClockSecond % 60;
        }
        else
        {
            Instance.ClockTime = ClockSecond / 60 + ":" + ClockSecond % 60;
        }      
        // Only the call that lands exactly on 0 sets IsCanChallenge.
        if (ClockSecond == 0)
            Instance.IsCanChallenge = true;
    }
    /// <summary>
    /// Runs ClockWorking once each time the wall-clock second changes, so calling this every frame
    /// counts down in real seconds.
    /// </summary>
    public void UpdateClockTime()
    {
        int newSecond = DateTime.Now.Second;
        if (newSecond != lastSecond)
        {
            lastSecond = newSecond;
            ClockWorking();
        }
    }
    #endregion

    #region 排行榜数据

    /// <summary>
    /// 玩家排行榜所得奖励
    /// </summary>
    public struct RewardItem
    {
        public int money;//奖励金钱
        public int drug;//奖励药材
    }
    #endregion
}
