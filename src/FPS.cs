/*
 * Shows the average frame rate on this object's GUIText every UpdateInterval seconds and stores
 * its whole-number part in CurrentFPS.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    public GUIText GuiText;
    public float UpdateInterval = 0.5F;

    public static int CurrentFPS;

    private float accum;
    private float frames;
    private float timeleft;

    void Start()
    {
        timeleft = UpdateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums per-frame rates scaled by timeScale. For example, 30 frames of 1/60 s at scale 1
        // give 1800 / 30 = 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            guiText.text = "" + (accum / frames).ToString("f2");
            // Parsing the shown text back truncates it, so 59.87 becomes 59.
            CurrentFPS = (int)(float.Parse(guiText.text));
            timeleft = UpdateInterval;
            accum = 0f;
            frames = 0;
        }
    }
}
