/*
 * Fades a tip in over about a second, then fades it out four times as fast, and then deactivates
 * its own object. Reset restores the starting state and position so the object can be shown again.
 */
using UnityEngine;

public class GoodTip : MonoBehaviour
{
    public Camera LookAtCamera;
    public GameObject goodTip;
    public float Height;
    private int step = 0;
    private float top;
    void Start()
    {
        Vector3 topPos = LookAtCamera.ScreenToWorldPoint(new Vector3(0f, Screen.height, 7));
        // The position follows the world height of the screen's top edge at depth 7.
        top = topPos.y;
        transform.localPosition = new Vector3(0f, top + Height / 2, 7);//执行两次
    }


    void Update()
    {
        if (step == 0)
        {
            Color tmpColor = goodTip.renderer.material.color;
            tmpColor.a += Time.smoothDeltaTime;
            goodTip.renderer.material.color = tmpColor;
            if (tmpColor.a >= 1f)
            {
                step = 1;
            }
        }
        else if (step == 1)
        {
            Color tmpColor = goodTip.renderer.material.color;
            tmpColor.a -= Time.smoothDeltaTime * 4;
            goodTip.renderer.material.color = tmpColor;
            if (tmpColor.a <= 0f)
            {
                // After this point alpha is at or below zero and step is 1, so Reset must run
                // before the object is shown again.
                gameObject.SetActive(false);
            }
        }

    }


    public void Reset()
    {
        step = 0;
        transform.localPosition = new Vector3(0f, top + Height / 2, 7);//执行两次
        Color tmpColor = goodTip.renderer.material.color;
        tmpColor.a = 0f;
        goodTip.renderer.material.color = tmpColor;
    }
}
