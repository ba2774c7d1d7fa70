using UnityEngine;
public enum AnchorState
{
	//不定位
	None,
    //左上角
	LeftTop,
    //右上角
	RightTop,
    //左下角
	LeftBottom,
    //右下角
	RightBottom,
    //上面中间
	MiddleTop,
}
