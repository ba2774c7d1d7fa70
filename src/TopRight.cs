/*
 * Snaps this object into the top-right screen corner through ForeCamera once at Start, keeping its
 * current depth.
 */
using UnityEngine;

public class TopRight : MonoBehaviour {
    public Camera ForeCamera;
	// Use this for initialization
	void Start () {

       
        DoMove(ForeCamera, transform, Screen.width, Screen.height, 0.8f);
      
	}
	 
	
    public static void DoMove(Camera mainCamera, Transform trans, float newScreenX, float newScreenY, float parentScale)
    {
        Vector3 v = mainCamera.WorldToScreenPoint(trans.position);
        v.x = newScreenX;
        v.y = newScreenY;
        v = mainCamera.ScreenToWorldPoint(v);
        // Pulls it back inside the corner by half its scale on each axis, times parentScale.
        v.x = v.x - trans.localScale.x / 2 * parentScale;
        v.y = v.y - trans.localScale.y / 2 * parentScale;
        trans.position = v;
    }
}
