/*
 * Feeds input into the shared Gesture each frame while SystemControl reports the Beginner or
 * Normal state. DoGesture forwards the first touch by phase and maps the left mouse button to
 * began, moved and ended. After ClearGestureTimeInterval seconds with no input it resets both
 * stored points to zero. In the Beginner state BeginnerUpdate then takes the swipe and applies it
 * only when it matches the slide SystemControl expects.
 */
using UnityEngine;


public class GestureTriger : MonoBehaviour
{
    public Gesture IManager;

    private const float ClearGestureTimeInterval = 0.4f;

    private float ClearGestureTime = ClearGestureTimeInterval;

    bool isPressed = false;
    float touchInterval = 0.0f;

	void Start () 
    {
        // Replaces any IManager set in the inspector with the shared instance.
        IManager = Gesture.GetInstance();
	}
	
	void Update () 
    {
        var localSystemControl = SystemControl.Instance;
        // Without a SystemControl no input is read at all.
        if (localSystemControl == null)
            return;

        if (localSystemControl.CurrentState == GameState.Beginner)
        {
            DoGesture();
            BeginnerUpdate();
        }

        if (localSystemControl.CurrentState == GameState.Normal)
        {
            DoGesture(); 
        }
	}

    void DoGesture()
    {
        if (Input.touchCount > 0)
        {
            
            // Any frame with a finger down, even a stationary one, restarts the idle timer.
            ClearGestureTime = ClearGestureTimeInterval;
            
            // Only the first touch is tracked, and other fingers are ignored.
            Touch touch = Input.GetTouch(0);
           
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    IManager.TouchBegan(touch.position);
                    break;
                case TouchPhase.Moved:
                    IManager.TouchMoved(touch.position);
                    break;
                case TouchPhase.Ended:
                    IManager.TouchEnded(touch.position);
                    break;
                case TouchPhase.Canceled:
                    IManager.TouchEnded(touch.position);
                    break;
            }
        }


        if (Input.GetMouseButtonDown(0))
        {
          
            ClearGestureTime = ClearGestureTimeInterval;
           
            IManager.TouchBegan(Input.mousePosition);
            isPressed = true;

        }
        else if (Input.GetMouseButtonUp(0))
        {
            
            ClearGestureTime = ClearGestureTimeInterval;
            
            IManager.TouchEnded(Input.mousePosition);
            isPressed = false;
        }

        else if (isPressed)
        {
            
            ClearGestureTime = ClearGestureTimeInterval;
            
            // While the button is held, every frame counts as a move, even without mouse motion.
            IManager.TouchMoved(Input.mousePosition);
        }

        ClearGestureTime -= Time.deltaTime;

        // After 0.4 s without input both points are zeroed every frame, so GetLeftRightResult
        // returns None until new input arrives.
        if (ClearGestureTime <0f)
        {
            
            IManager.LastSwipePoint = Vector2.zero;
            
            IManager.TouchEndPoint = Vector2.zero;
            
        }


       
    }

    void BeginnerUpdate()
    {
        // GetRestult clears the swipe even when it does not match, so a wrong swipe in the
        // beginner state is discarded rather than kept.
        if (IManager.GetRestult() == SystemControl.Instance.GetBeginnerSlide())
        {
            SystemControl.Instance.SetPlayerDir(SystemControl.Instance.GetBeginnerSlide());
            SystemControl.Instance.TodoGood();
        }
    }

}
