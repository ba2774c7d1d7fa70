using UnityEngine;
using System;

public class AndroidPlugins : MonoBehaviour
{
    //激活游戏ID
    public const string BuyGoldID = "3";//金币
    public const string ActiveGameID = "1";//超级大礼包
    public const string BuyDragID = "2";//购买飞
    public const string BuyChallengeTimesID = "4";//超越次数购买


    //防止重复计费
    private float MoneyPayInterval = 0;
    void Start()
    {
        if (AppConfigs.IsTest)
        {
            MonoBehaviour.print("Test Mode ,Get  Bonus Coins!");
            return;
        }

    }
    void Update()
    {
        if (MoneyPayInterval > 0)
        {
            MoneyPayInterval -= Time.deltaTime;
        }
    }
    public void quit()
    {
        Application.Quit();
    }
    public void logEventData(string eventid, string label)
    {
        if (AppConfigs.IsTest)
        {
            MonoBehaviour.print("eventid: " + eventid + "   label:" + label);
        }
        else
        {
            Debug.Log("--------------------logTalkingData-------------------");
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("logTalkingData", new object[2] { eventid, label });
                }
            }
        }
    }

    /// <summary>
    /// 计费
    /// </summary>
    /// <param name="money">money</param>
    /// <param name="daojutitle">道具名称</param>
    /// <param name="daojuID">道具ID</param>
    /// <param name="virtualGold">金币数量</param>
    public void MoneyPay(int money, string daojutitle, string daojuID, double virtualGold)
    {
        if (MoneyPayInterval <= 0)
        {

            DataManager.ChargeRequestTimes++;

            //计费参数
            string str1 = PrineRix.Intance().GetIMEI();
            string str2 = DateTime.Now.ToString();
            string transactionID_s = str1 + str2 + DataManager.ChargeRequestTimes;

            PrineRix.Intance().OnChargeRequest(transactionID_s, daojutitle, 1.0, "CNY", virtualGold, "TordevikPay");

            
            
            if (AppConfigs.IsTest)
            {
                MonoBehaviour.print("Test Mode,Pay Success !!");

                billingPointCB(daojuID + "2");
                return;
            }
            else
            {
                
				Debug.Log("1.----------------MONEY PAY IN UNITY_ANDROID，Call billingPointUp-----------------");
				#if UNITY_ANDROID
				using (AndroidJavaClass cls=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject obj=cls.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						obj.Call("billingPointUp",new object [3]{money.ToString(),daojutitle,daojuID});
					}
				}
				#endif
				Debug.Log("2.----------------MONEY PAY IN UNITY_ANDROID-----------------");


            }

            //防止重复计费
            MoneyPayInterval = 1.0f;
        }

    }
    public void billingPointCB(string result)
    {
        string id = result.Substring(0, result.Length - 1);//get id;
        int resultCode = int.Parse(result.Substring(result.Length - 1));
        if (resultCode == 2)
        {
            //金币计费
            string str1 = PrineRix.Intance().GetIMEI();
            string str2 = DateTime.Now.ToString();
            string transactionID_s = str1 + str2 + DataManager.ChargeRequestTimes;

            PrineRix.Intance().OnChargeSuccess(transactionID_s);
            DataManager.TotalPayMoneyCount++;
            string eventName = "point" + id;
            PrineRix.Intance().TordevikDataOnEvent("purchase", eventName, DataManager.TotalTime.ToString());
            PrineRix.Intance().TordevikDataOnEvent("purchase", eventName, DataManager.TotalPayMoneyCount.ToString());

            //callback paygold
            if (id == BuyGoldID)
            {
                SystemControl.Instance.BuyGoldSuccess();
            }
            //激活游戏
            else if (id == ActiveGameID)
            {
                SystemControl.Instance.ActiveGameSucess();
            }
            //购买飞
            else if (id == BuyDragID)
            {
                SystemControl.Instance.BuyDragSucess();
            }
            else if (id == BuyChallengeTimesID)
            {
                SystemControl.Instance.BuyChallengeTimesSuccess();
            }
        }

    }


    /// <summary>
    /// 调用QQ客户服务中心
    /// </summary>
    public void QQCenter()
    {
        if (AppConfigs.IsTest)
        {
            MonoBehaviour.print("Test Mode,QQCenter");
        }
        else
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("startQQWeb", new object[1] { 1 });
                }
            }
        }
    }
    /// <summary>
    /// 调用QQ排行
    /// </summary>
    public void QQHighScore()
    {
        if (AppConfigs.IsTest)
        {
            MonoBehaviour.print("Test Mode,QQHighScore");
        }
        else
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("startQQWeb", new object[1] { 2 });
                }
            }
        }
    }


    /// <summary>
    /// 获取运营商
    /// </summary>
    /// <returns></returns>
    public string GetOperators()
    {
        if (AppConfigs.IsTest)
        {
            MonoBehaviour.print("Test Mode,GetOperators, Return default value: OperatorsChoose.chinaMobile");
            return "ChinaMobile";
        }

        Debug.Log("--------------------GetOperators-------------------");
        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string result = obj.Call<string>("getMNO", new object[0]);
                return result;
            }
        }
    }
    public void SendHighScore(int score)
    {
    }
    public void SendHighMeter(int meter)
    {
    }
    /// <summary>
    /// 退出提示
    /// </summary>
    public void QueryExit()
    {
        if (AppConfigs.IsTest)
        {
            MonoBehaviour.print("Test Mode ,QueryExit");
        }
        else
        {

            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Debug.Log("-------------queryQuitGame---------------");
                    obj.Call("queryQuitGame");
                }
            }
        }
    } 
    /// <summary>
    /// boss战，奖励金币
    /// </summary>
    /// <param name="coinCount"></param>
    public void AddCoins(string coinCount)
    {
        int iCoinCount = 0;
        if (int.TryParse(coinCount, out iCoinCount))
        {
            DataManager.TotalGoldCount += iCoinCount;
        }
    }

    public void SendWeiBo(string fileName, string message)
    {
        if (AppConfigs.IsTest)
        {
            MonoBehaviour.print("Test Mode,SendWeiBo");
        }
        else
        {

            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("syncMicBlog", new object[2] { fileName, message });
                }
            }
        }
    }
}
