/*
 * Each frame, this moves the object so that its edge lines up with a chosen screen corner or with
 * the top middle, shifted by a pixel offset. Update builds the target screen point from the screen
 * size and the offsets, and DoMove turns that point into world space. DoMove then shifts the
 * result by half the object's scale times ParentScale, so the object's edge lands on the point
 * rather than its centre. Start must run first, because it caches the transform that Update passes
 * to DoMove.
 */
using UnityEngine;

public class Anchor : MonoBehaviour
{
    public Camera MainCamera;
	//屏幕偏移量，用来定位用
	public float OffSetScreenX = 0;
	public float OffSetScreenY = 0;
    public AnchorState CurrentAnchor;

    private Transform trans;

    public bool top;
    public GameObject topGameObject;
    public float ParentScale = 1f;
	// Use this for initialization
	void Start ()
	{
	   //找到自己
	    trans =this.transform;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	   //根据当前所选的屏幕定位点，进行移动
        if (AnchorState.LeftTop == CurrentAnchor)
        {
            DoMove(MainCamera, trans, OffSetScreenX, Screen.height + OffSetScreenY, ParentScale);
        }
        else if (AnchorState.RightTop == CurrentAnchor)
        {
            DoMove(MainCamera, trans, Screen.width + OffSetScreenX, Screen.height + OffSetScreenY, ParentScale);
        }
        else if (AnchorState.LeftBottom == CurrentAnchor)
        {
            DoMove(MainCamera, trans, OffSetScreenX, OffSetScreenY, ParentScale);
        }
        else if (AnchorState.RightBottom == CurrentAnchor)
        {
            DoMove(MainCamera, trans, Screen.width + OffSetScreenX, OffSetScreenY, ParentScale);
        }
        else if (AnchorState.MiddleTop == CurrentAnchor)
        {
            // Screen.width/2 is integer division, so a half pixel is dropped on odd widths. An
            // AnchorState not listed here leaves the object where it is.
            DoMove(MainCamera, trans, Screen.width/2 + OffSetScreenX, Screen.height + OffSetScreenY, ParentScale);
        }
	}

    public void DoMove(Camera mainCamera,Transform trans,float newScreenX,float newScreenY, float parentScale)
    {
        // Projecting to the screen and back keeps the object's current camera depth, so only x and
        // y change. For example, with LeftBottom, zero offsets and localScale.x of 2 at
        // ParentScale 1, the object ends up 1 world unit right of the left edge.
        Vector3 worldPosition = mainCamera.WorldToScreenPoint(trans.position);
        worldPosition.x = newScreenX;
        worldPosition.y = newScreenY;
        worldPosition = mainCamera.ScreenToWorldPoint(worldPosition);
        if (CurrentAnchor == AnchorState.LeftTop || CurrentAnchor == AnchorState.LeftBottom)
        {
            worldPosition.x = worldPosition.x + (trans.localScale.x / 2 * parentScale);
        }
        else if (CurrentAnchor == AnchorState.RightTop  || CurrentAnchor == AnchorState.RightBottom )
        {
            worldPosition.x = worldPosition.x - (trans.localScale.x / 2 * parentScale);
        }
        else if (CurrentAnchor == AnchorState.MiddleTop)
        {
            // MiddleTop also subtracts half the width, so the object's right edge sits on the
            // screen's centre.
            worldPosition.x = worldPosition.x - (trans.localScale.x / 2 * parentScale);
        }
        if (CurrentAnchor == AnchorState.LeftTop || CurrentAnchor == AnchorState.RightTop ||
            CurrentAnchor == AnchorState.MiddleTop)
        {
            worldPosition.y = worldPosition.y - (trans.localScale.y / 2 * parentScale);
        }
        else if (CurrentAnchor == AnchorState.LeftBottom || CurrentAnchor == AnchorState.RightBottom)
        {
            worldPosition.y = worldPosition.y + (trans.localScale.y / 2 * parentScale);
        }

        // When top is set, topGameObject must be assigned, and its world y replaces the vertical
        // result worked out above.
        if (top)
        {

            worldPosition.y = topGameObject.transform.position.y;
        }
        trans.position = worldPosition;
    }

    public void ReMove()
    {
    }
}
