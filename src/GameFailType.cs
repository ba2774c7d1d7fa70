/*
 * Ways a run can fail: two general kinds, then groups per scene prefix.
 */
using UnityEngine;

public enum GameFailType
{
	RushToSea,//跑进海里
	CatchByCatcher,//被抓走

	ShiQiaoSlideToSea,
	ShiQiaoTiao,
	ShiQiaoHua,
	ShiQiaoDuanCen,

	MuQiaoBanChe,
	MuQiaoShuiChe,
	MuQiaoDuanCen,

    ShiTaiZhuZi,
    ShiTaiDuanCen,
    
}
