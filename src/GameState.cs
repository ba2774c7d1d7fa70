using UnityEngine;
//整个游戏的大状态枚举
public enum GameState
{
    //开始游戏动画
    ShowSucessAnim = 1,
    //回到正常状态
    ReturnNormal = 2,
	GameSucess = 4,
	GameFail = 5,
    //进入菜单的过程
	PrepareMenu = 6,
    //激活进入游戏
    ActivateGame = 7,
    Menu = 10,
    //正在进入菜单的时候显示出亮光
    MenuEndShowLight = 11,
    //进入游戏的过度状态过程中
    PrepareRun = 12,
    Normal = 13,
    Pause = 14,
    Waiting = 15,
    Store = 16,


    QueryRevive = 20,
    QueryBuyDrag = 21,
    QueryGotoStore = 22,

    //选择关卡
    GameLevel = 23,
    //抽大奖
    Gift = 24,
    //完成闯关模式界面
    ChallengeGameOverUI = 25,
    //新手指导
    Beginner = 26,
    
}
