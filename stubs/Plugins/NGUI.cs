// Stand-in for the NGUI members the scripts call (UIWidget, UILabel, UISprite, UIButton,
// UITweener, UIInput, UISpriteAnimation). Nothing is drawn: each keeps the state the scripts
// and the host read, and the animated ones (tweener, sprite animation) advance with game time.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

// A tween's factor runs from 0 to 1 (forward) or back (reverse) in `duration` seconds; the
// tweener switches itself off at the end and sends `callWhenFinished` to `eventReceiver`.
public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    public GameObject eventReceiver;
    public string callWhenFinished;
    int direction = 1;

    protected virtual void Update()
    {
        tweenFactor = Mathf.Clamp01(tweenFactor + (duration > 0f ? Time.deltaTime / duration : 1f) * direction);
        if ((direction > 0 && tweenFactor < 1f) || (direction < 0 && tweenFactor > 0f)) return;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }
    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }
    public void ResetToBeginning() => tweenFactor = direction > 0 ? 0f : 1f;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
    public bool isSelected;
}

// Shows `frames` sprites at `framesPerSecond`; without `loop` it stops after the last one.
public class UISpriteAnimation : MonoBehaviour
{
    public int frames = 1, framesPerSecond = 30;
    public bool loop = true;
    float time;
    bool playing = true;

    public bool isPlaying => playing && enabled;
    void Update()
    {
        if (!playing) return;
        time += Time.deltaTime;
        if (!loop && framesPerSecond > 0 && time >= (float)frames / framesPerSecond) playing = false;
    }
    public void Reset() { time = 0f; playing = true; }
}
