using UnityEngine;
public class LogEvent
{

    //PC&Android 死亡距离
    public const string DieDistance = "DieDistance";
    //PC&Android 死亡距离 +区域
    public const string DieDistance2 = "DieDistance2";

    //PC&Android 死亡原因
    public const string DieDistanceReason = "DieReason";

    /// <summary>
    /// 原因：被抓
    /// </summary>
    public const string Die_Catcher = "Die_ByCatcher";

    /// <summary>
    /// 原因：进入海中:new
    /// </summary>
    public const string Die_SeaEnd = "Die_IntoSea_InRoadEnd";

    //原因：进入海中上空
    public const string Die_SeaMiddle = "Die_IntoSea_InRoadMiddle";



    //购买金币拖拽次数
    public const string BuyDrag = "BuyDrag";

    //可复活
    public const string ReviveDistance = "ReviveDistance";

    //激活游戏
    ////////////////////激活游戏////////////////////////////////////////////

    //小于激活距离时， 提示购买金币显示
    public const string JiFei_ShowBuyGold = "JiFei_ShowBuyGold";
    //小于激活距离时， 提示购买金币成功
    public const string JiFei_BuyGoldSucess = "JiFei_BuyGoldSucess";
    //小于激活距离时， 提示激活游戏显示
    public const string JiFei_ShowActiveGame = "JiFei_ShowActiveGame";
    //小于激活距离时， 提示激活游戏成功
    public const string JiFei_ActiveGameSucess = "JiFei_ActiveGameSucess";
    /////////////////////激活游戏END///////////////////////////////////

    //1：
    //ui点击商城按钮
    public const string UserAction_ClickShop = "UserAction_ClickShop";

    //2：
    //当更改商城道具价格时，购买成功
    public const string UserAction_UpdateShopItemSucess = "UserAction_UpdateShopItemSucess";

    //3:
    //游戏过程中突然提示，金币不足，请购买金币
    //购买成功
    public const string NotEnoughGold_BuyGoldSucess = "NotEnoughGold_BuyGoldSucess";
    //帮助购买失败
    public const string NotEnoughGold_BuyGoldFail = "NotEnoughGold_BuyGoldFail";
    //开始游戏
    public const string StartGame = "StartGame";
    //重新开始游戏
    public const string ReStartGame = "ReStartGame";
}
