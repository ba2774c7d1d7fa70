/*
 * Plays a short sequence driven by frame counts. After FPS.CurrentFPS × 0.8 frames it slides Door
 * down until the door's world y reaches 2, then counts down a further FPS.CurrentFPS × 3 frames.
 * Independently, from the third frame on, every frame jitters its own local x and z around its
 * starting position.
 */
using UnityEngine;

public class SeeSucessAnim : MonoBehaviour {

    /// <summary>
    /// 有若锚节点，
    /// </summary>
    public GameObject SucessParent;

    /// <summary>
    /// 大门动画。
    /// </summary>
    public GameObject Door;
    private Vector3 DoorPosition;
    private int CurrentStep;

    private Vector3 MyPos;
    private float WaitingFrame2 = 60;//等待的帧数.
    private float WaitingFrame1 = 20;

    

    /// <summary>
    /// 晃动的帧数。
    /// </summary>
    private int ShakeFrame = 3;
	// Use this for initialization
	void Start () {
        SucessParent.gameObject.SetActive(true);
        MyPos = this.transform.localPosition;
        DoorPosition = Door.transform.position;
        // Delays are counted in Updates; with FPS.CurrentFPS at 60, WaitingFrame1 becomes 48 and
        // step 1 begins after 47 frames, when it reaches 1.
        WaitingFrame1 = FPS.CurrentFPS * 0.8f;
        WaitingFrame2 = FPS.CurrentFPS * 3;
	}
	
	// Update is called once per frame
	void Update () {

        if (this.CurrentStep == 0)
        {
            this.WaitingFrame1--;
            if (WaitingFrame1 <= 1)
            {
                this.CurrentStep = 1;
            }
        }
        else if(this.CurrentStep == 1)
        {
            // Door moves 0.9 units down per frame; from y = 10 it moves 9 times to 1.9, and the
            // step advances on the next frame.
            if (DoorPosition.y > 2)
            {
                DoorPosition.y -= 0.9f;
                this.Door.transform.position = DoorPosition;
            }
            else
            {
                CurrentStep = 2;
            }
        }
        else if(this.CurrentStep == 2)
        {
            WaitingFrame2--;
            if (WaitingFrame2 <= 1)
            {
                
            }
        }

        //抖动秀动画
        ShakeFrame--;
        if (ShakeFrame == 0)
        {
            Vector3 shakePos = this.MyPos;
            shakePos.x += Random.Range(-0.5f,0.5f);
            shakePos.z += Random.Range(-0.5f,0.5f);
            this.transform.localPosition = shakePos;
            // Resetting to 1 instead of 3 means that after the first shake on the third frame,
            // every later frame shakes.
            ShakeFrame = 1;
        }
	}
}
