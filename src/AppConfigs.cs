using UnityEngine;
/// <summary>
/// 参数配置文件
/// </summary>
public class AppConfigs
{
    //测试模式
    public static bool IsTest = false;
    //加载页面测试模式
    public static bool IsTestLoading = false;

    /// <summary>
    /// 主角
    /// </summary>
    //复活 15000  复活前请求  商城金币5000   激活使用   
    public static int Money2_Gold = 10000;

    //复活 金币
    public static int Money_ReviveBonus = 5000;

    //激活游戏 金币
    public static int Money_ActiveGameBonus = 8888;

    //金币后  可使用飞次数

    public static int Money_2BuyDragCount = 5;


    //超级大礼包  激活游戏前2000米  激活游戏
    public static int ActivateGameDistance = 2000;

    //Catche 来前提示秒数
    public static float CatcherStartTime = 5;

    //Catcher 正常出来时间
    public static float CatcherNormalTime = 4;


    //药剂默认数量
    public static int DefaultDrugNumber = 1;





    /// <summary>
    /// 商店
    /// </summary>
    public static int[] Store_Pays_BaiBaoXiang = { 300, 650, 1500, 4000, 10000 };
    public static int[] Store_Pays_CiTie = { 800, 1500, 4000, 10000, 30000 };
    public static int[] Store_Pays_HongJinBi = { 500, 1000, 2500, 7000, 25000 };
    public static int[] Store_Pays_XueLiang = { 200, 2000, 10000, 35000, 100000 };





    /// <summary>
    /// 血量 1-6
    /// </summary>
    public static int[] Store_Xueliang =
    {  5, 6, 7, 8, 9,10
    };



    /// <summary>
    /// 磁铁时间 1-6
    /// </summary>
    public static int[] Store_CiTieTime =
    {      10, 15, 20, 25, 30,35
    };


    /// <summary>
    /// 磁铁吸金币概率 1-6
    /// </summary>
    public static int[] Store_CiTieProbability =
    {    20,25, 30, 40, 50, 60
    };

    //磁铁吸金币概率与金币相乘
    public static int[] Store_CiTieGoldMultiple =
    {    1,1, 1, 1, 1, 3
    };

    /// <summary>
    /// 磁铁吸引金币区域
    /// </summary>
    public static int Store_CiTieValidDistance =
        10;




    /// <summary>
    /// 宝箱出现概率
    /// </summary>
    public static int[] Store_BaoXiangProbability =
    {    20,25, 30, 40, 50, 60
    };


    /// <summary>
    /// 宝箱最多可拥有的金币数量
    /// </summary>
    public static int[] Store_BaoXiangCount =
    {    50, 60, 70, 80, 90,100
    };


    /// <summary>
    /// 易拉宝变换距离
    /// </summary>
    public static float RunLight_Meters = 2500;



    /// <summary>
    /// 2500m以下时金币配置
    /// </summary>
    public static int[] JinBiConfigs0 = { 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// 2500m-3499m
    /// </summary>
    public static int[] JinBiConfigs1 = { 1, 1, 3, 3, 1, 1 };

    /// <summary>
    /// 3500m-4499m
    /// </summary>
    public static int[] JinBiConfigs2 = { 1, 3, 3, 3, 1, 1 };

    /// <summary>
    /// 4500m-5499m
    /// </summary>
    public static int[] JinBiConfigs3 = { 1, 3, 3, 3, 3, 1 };


    /// <summary>
    /// 5500m-8499m
    /// </summary>
    public static int[] JinBiConfigs4 = {1, 3, 5, 5, 3, 1 };

    /// <summary>
    /// 8500m以上
    /// </summary>
    public static int[] JinBiConfigs5 = { 1, 3, 5, 5, 5, 1 };
    //每段切换距离
    public static int[] JinBiConfiMeters = { 500, 800, 1400, 2200, 3000, 4000 };
}
