/*
 * While enabled, each Update adds UVSpeed times the frame time to the main texture offset, 0.1 per
 * second along v by default. DisableUV freezes the offset and EnableUV resumes from it.
 */
using UnityEngine;

/// <summary>
/// 水面贴图的流动, 跑动时停止, 其余时候流动
/// </summary>
public class WaterManager : MonoBehaviour
{
    public Vector2 UVSpeed = new Vector2(0f, 0.1f);
    private bool UVEnabled = true;
    private Vector2 UVOffset;

    public void DisableUV()
    {
        UVEnabled = false;
    }

    public void EnableUV()
    {
        UVEnabled = true;
    }

    void Update()
    {
        if (!UVEnabled)
        {
            return;
        }
        UVOffset += UVSpeed * Time.deltaTime;
        renderer.material.SetTextureOffset("_MainTex", UVOffset);
    }
}
