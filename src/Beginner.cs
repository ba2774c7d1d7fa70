/*
 * Runs a beginner tutorial one step at a time: GetCurrentStraight returns the straight for the
 * current step, or null once all have been used, and GetCurrentRoadTurn returns the turn after it
 * and moves to the next step. The Play methods activate a named child of the player's gesture
 * object and play its animation.
 */
using UnityEngine;

/// <summary>
/// 新手引导: 按顺序给出引导用的直道(上面有ShowBeginner*触发器)和每条直道之后的弯道,
/// 在玩家的GestureObj下显示对应的手势提示
/// </summary>
public class Beginner : MonoBehaviour
{
    public GameObject[] Straights;
    public RoadTurn[] Turns;
    public Player PlayerIns;
    private int CurrentStep;

    public void ResetCurrentStep()
    {
        CurrentStep = 0;
    }

    /// <summary>
    /// 当前一步的直道, 引导的路用完了返回null
    /// </summary>
    public GameObject GetCurrentStraight()
    {
        if (CurrentStep >= Straights.Length)
        {
            return null;
        }
        return Straights[CurrentStep];
    }

    /// <summary>
    /// 当前直道之后的弯道, 然后进入下一步
    /// </summary>
    public RoadTurn GetCurrentRoadTurn()
    {
        RoadTurn turn = Turns[CurrentStep];
        // Only this call advances the step, so the next GetCurrentStraight returns the following
        // straight.
        CurrentStep++;
        return turn;
    }

    public void PlayRightAnim()
    {
        ShowGesture("TurnRight");
    }

    public void PlayLeftAnim()
    {
        ShowGesture("TurnLeft");
    }

    public void PlayUpAnim()
    {
        ShowGesture("TurnUp");
    }

    public void PlayDownAnim()
    {
        ShowGesture("TurnDown");
    }

    public void PlayMobileShake()
    {
        ShowGesture("MobileShake");
    }

    private void ShowGesture(string name)
    {
        GameObject gesture = PlayerIns.GestureObj.transform.Find(name).gameObject;
        gesture.SetActive(true);
        // Gestures without a legacy Animation component are only shown.
        if (gesture.animation != null)
        {
            gesture.animation.Play();
        }
    }
}
