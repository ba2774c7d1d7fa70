//地表，用来显示地表和一些地下的东西
using UnityEngine;
public class Fore : MonoBehaviour
{
    public Camera MainCamera;
    public PlayerControl PlayerControlIns;
    public Transform transfarscence;//用来得到地底纹理图片

    public float AimAlpha = 0f;

    public SystemControl SystemControlIns;
    //private variable
    float xDis = 0;
    /// <summary>
    /// The texture offset is read again from the material before each change, so the code always
    /// adds to its current value.
    /// </summary>
    Vector2 offset;
    bool UseLowSpeed;
    /// <summary>
    /// OriPosition is the resting spot: Start lifts the object one localScale.y above it, and
    /// Update slides it back down.
    /// </summary>
    Vector3 OriPosition;
    // Use this for initialization
    void Start()
    {
        offset = transfarscence.renderer.material.GetTextureOffset("_MainTex");
        OriPosition = transform.position;
        Vector3 newPostion = OriPosition;
        newPostion.y += transform.localScale.y;
        transform.position = newPostion;

        // Each turn resets xDis, so a new turn replaces any scroll still in progress instead of
        // adding to it.
        PlayerControlIns.Event_ChangeDirection += HandlePlayerControlInsEvent_ChangeDirection;

        UseLowSpeed = true;
    }

    void HandleMoveToStartAim()
    {
        ToAlpha(1f);
    }

    void HandlePlayerControlInsEvent_ChangeDirection(SlideDirction newDirection, Vector3 pos, bool createturn)
    {
        if (newDirection == SlideDirction.Left)//人物往左转，屏幕向右走
        {
            // xDis is the scroll still owed. A positive value moves the texture offset down, and a
            // negative value moves it up.
            xDis = 0.05f;
        }
        else if (newDirection == SlideDirction.Right)//人物往右转，屏幕向左走
        {
            xDis = -0.05f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolling and sliding down only happen while the run is Normal or PrepareRun.
        if (SystemControlIns.CurrentState == GameState.Normal || SystemControlIns.CurrentState == GameState.PrepareRun)
        {
            if (xDis != 0)
            {

                offset = transfarscence.renderer.material.GetTextureOffset("_MainTex");
                // The step grows with the time since start. At Time.time 100, step is 0.02, so a
                // 0.05 budget runs down as 0.03, 0.01 and then 0, which takes three frames.
                float step = Time.time / 5000;
                if (xDis > 0)
                {
                    xDis -= step;
                    if (xDis < 0)
                    {
                        xDis = 0;
                    }
                    offset.x -= step;
                }
                else
                {
                    xDis += step;
                    if (xDis > 0)
                    {
                        xDis = 0;
                    }
                    offset.x += step;
                }
                transfarscence.renderer.material.SetTextureOffset("_MainTex", offset);
            }

            if (transform.position.y > OriPosition.y)
            {
                float speed = 0f;
                // The slide speed is 1.5 units per second until the camera pitch check below
                // switches it to 3.
                if (UseLowSpeed)
                {
                    speed = 1.5f;
                }
                else
                {
                    speed = 3f;
                }
                Vector3 newPos = transform.position;
                newPos.y -= Time.smoothDeltaTime * speed;
                // Clamping keeps the object from going below its resting height.
                if (newPos.y <= OriPosition.y)
                {
                    newPos.y = OriPosition.y;
                }
                transform.position = newPos;
            }
        }
        // This check runs in every state. Once the pitch falls within 40 to 50 degrees, the slow
        // speed is turned off for good and the camera clears to a solid colour.
        if (MainCamera.transform.eulerAngles.x >= 40 && MainCamera.transform.eulerAngles.x <= 50)
        {
            UseLowSpeed = false;
            MainCamera.clearFlags = CameraClearFlags.SolidColor;
        }
    }

    public void ToAlpha(float alpha)
    {
        AimAlpha = alpha;
    }
}
