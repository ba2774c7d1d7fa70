/*
 * Turns a stream of touch points into one swipe direction. TouchBegan records the start point and
 * arms detection. TouchMoved classifies the drag once it is farther than MinDis from that start.
 * GetRestult hands the result out once and disarms until the next TouchBegan. A single shared
 * instance comes from GetInstance, so every caller sees the same pending swipe.
 */
using System;
using UnityEngine;

public class Gesture
{
    public static Gesture Instance;
    private bool start;
    //连续滑左和右
    public Vector2 LastSwipePoint;
    public Vector2 TouchEndPoint;

    /// <summary>
    /// Compared against the distance between incoming points, which are screen pixels for touch and
    /// mouse positions.
    /// </summary>
    int MinDis = 15;
    SlideDirction Result;

    public static Gesture GetInstance()
    {
        lock (typeof(Gesture))
        {
            if (Instance == null)
            {
                Instance = new Gesture();
            }
            return Instance;
        }
    }

    public void Clean()
    {
        Result = SlideDirction.None;
    }

    public SlideDirction GetRestult()
    {
        if (Result != SlideDirction.None)
        {
            SlideDirction result = Result;
            Result = SlideDirction.None;
            // Disarming means the rest of the same drag cannot produce a second swipe.
            start = false;
            return result;
        }
        return SlideDirction.None;
    }

    public void TouchBegan(Vector2 touchPoint)
    {
        start = true;
        Result = SlideDirction.None;
        this.LastSwipePoint = touchPoint;
        this.TouchEndPoint = touchPoint;
    }

    public void TouchMoved(Vector2 touchPoint)
    {
        if (start)
        {
            this.TouchEndPoint = touchPoint;
            Vector2 startPoint = this.LastSwipePoint;
            Vector2 end = touchPoint;
            float dis = Vector2.Distance(startPoint, end);
            // While armed, each move past MinDis overwrites Result, so the direction read is that
            // of the latest point against the start.
            if (dis > MinDis)
            {
                Vector2 normal = startPoint - end;
                normal.Normalize();
                // atan2(1, 0) is 90 degrees, and normal points back from the current point to the
                // start. A right swipe therefore gives 180, left 0, up 270 and down 90. A move of
                // (+20, +5) gives normal near (-0.97, -0.24), atan2 about -104, angle about 194,
                // hence Right.
                float angle = (Mathf.Atan2(1, 0) - Mathf.Atan2(normal.x, normal.y)) * Mathf.Rad2Deg;
                if (angle < 0) angle += 360;
                // All four boundary angles, 45, 135, 225 and 315, resolve to Down or Up, so exact
                // diagonals count as vertical.
                if (angle >= 45 && angle <= 135)
                {
                    Result = SlideDirction.Down;
                }
                else if (angle >= 225 && angle <= 315)
                {
                    Result = SlideDirction.Up;
                }
                else if (angle <= 45 || angle >= 315)
                {
                    Result = SlideDirction.Left;
                }
                else
                {
                    Result = SlideDirction.Right;
                }
            }
        }
    }

    public SlideDirction GetLeftRightResult()
    {
        Vector2 start = this.LastSwipePoint;
        Vector2 end = this.TouchEndPoint;

        // Compares only the x of the start point and of the last moved point; equal x gives None.
        if (end.x > start.x)
        {
            return SlideDirction.Right;
        }
        else if (end.x < start.x)
        {
            return SlideDirction.Left;
        }
        return SlideDirction.None;
    }

    public void TouchEnded(Vector2 touchPoint)
    {
        // Result is kept, so a swipe finished before being read is still returned by GetRestult.
        start = false;
    }

}
