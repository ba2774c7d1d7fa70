/*
 * Redraws gold and score as legacy GUITextures every frame. Update turns elapsed time into the
 * score, recycles all digit textures from the previous frame, then lays out each panel from the
 * right screen edge inward. Each panel has a right cap, a link piece whose width grows with the
 * digit count, a left cap, and finally one GUITexture per digit loaded from "Digital/<digit>".
 * Recycled textures wait in CachedGUIs, so the number of GUITexture objects only grows to the
 * largest count ever drawn at once.
 */
using UnityEngine;
using System.Collections.Generic;

//2d版本的
public class Statistics2d : Statistics {

    //DispalyUIs
    public GUITexture UI_GoldLeft;
    public GUITexture UI_GoldLink;
    public GUITexture UI_GoldRight;

   

    public GUITexture UI_ScoreLeft;
    public GUITexture UI_ScoreLink;
    public GUITexture UI_ScoreRight;

    public float UI_NumberWidth = 16;
    public float UI_Score_PadTop = 35;
    public float UI_Score_PadRight = 5;
    public float UI_Gold_PadTop = 35;
    public float UI_Gold_PadRight = 5;
    public float UI_Score_LinkWidth = 18;


    List<GUITexture> CachedGUIs;
    List<GUITexture> CurrentGUIs;
    float ScoreTime;
	
    
    // Use this for initialization
    void Start () {
        CurrentGoldCount = 0;
        CurrentScore = 0;
        CachedGUIs = new List<GUITexture>();
        CurrentGUIs = new List<GUITexture>();
       
	}
	
	// Update is called once per frame
	void Update () {
        // The score is 100 points per second of smoothed time; at a steady 60 fps it rises by
        // about 1.67 per frame and is truncated when cast.
        ScoreTime += Time.smoothDeltaTime * 100;
        CurrentScore = (int)ScoreTime;

        // Clearing must come first so the digits drawn below reuse last frame's textures instead
        // of creating new ones.
        ClearCurrentGUIs();
        SetGoldUIs();
        SetScoreUIs();
	}


    /// <summary>
    /// 清空旧有数据
    /// </summary>
    void ClearCurrentGUIs()
    {
        foreach (GUITexture guiTex in CurrentGUIs)
        {
            guiTex.gameObject.SetActive(false);
            CachedGUIs.Add(guiTex);
        }
        CurrentGUIs.Clear();
    }

    /// <summary>
    /// 获取gui texture.
    /// </summary>
    /// <returns></returns>
    GUITexture GetGUITexture()
    {
        if (CachedGUIs.Count > 0)
        {
            GUITexture guiTex = CachedGUIs[CachedGUIs.Count - 1];
            CachedGUIs.RemoveAt(CachedGUIs.Count - 1);
            guiTex.gameObject.SetActive(true);
            CurrentGUIs.Add(guiTex);
            return guiTex;
        }
        else
        {
            // With zero scale a GUITexture's screen rectangle comes from pixelInset alone,
            // measured from the bottom-left corner; z = 1 sets its draw order.
            GameObject go = new GameObject("UINumber");
            go.AddComponent("GUITexture");
            go.transform.localScale = Vector3.zero;
            go.transform.position = new Vector3(0, 0, 1);
            go.layer = LayerMask.NameToLayer("Fore");
            GUITexture guiTex = go.GetComponent<GUITexture>();
            CurrentGUIs.Add(guiTex);
            return guiTex;
        }
        
    }


    /// <summary>
    /// 设置金币ui
    /// </summary>
     void SetGoldUIs()
    {
        int guiWidth = Screen.width;
        int guiHeight = Screen.height;
        Rect rightRect = UI_GoldRight.pixelInset;
        // pixelInset y counts up from the bottom, so subtracting the pad and the height aligns the
        // top; on an 800×480 screen with a 20×30 cap and pads of 5 and 35, the cap sits at x =
        // 775, y = 415.
        rightRect.x = guiWidth - rightRect.width - UI_Gold_PadRight;
        rightRect.y = guiHeight - UI_Gold_PadTop - rightRect.height;
        UI_GoldRight.pixelInset = rightRect;

        int digitCount = GetNumberLength(CurrentGoldCount);
        Rect linkRect = UI_GoldLink.pixelInset;
        // One digit gives a zero-width link; three digits give 2 × 18 = 36 pixels with the
        // defaults.
        linkRect.width = (digitCount - 1) * UI_Score_LinkWidth;
        linkRect.x = rightRect.x - linkRect.width;
        linkRect.y = rightRect.y;
        UI_GoldLink.pixelInset = linkRect;

        Rect leftRect = UI_GoldLeft.pixelInset;
        leftRect.x = linkRect.x - leftRect.width;
        leftRect.y = rightRect.y;
        UI_GoldLeft.pixelInset = leftRect;


        DrawNumbers(CurrentGoldCount, (int)(leftRect.x + UI_NumberWidth + 18), (int)(leftRect.y + 5));
    }

    void SetScoreUIs()
    {
        int guiWidth = Screen.width;
        int guiHeight = Screen.height;
        Rect rightRect = UI_ScoreRight.pixelInset;
        rightRect.x = guiWidth - rightRect.width - UI_Score_PadRight;
        rightRect.y = guiHeight - UI_Score_PadTop - rightRect.height;
        UI_ScoreRight.pixelInset = rightRect;

        int digitCount = GetNumberLength(CurrentScore);
        Rect linkRect = UI_ScoreLink.pixelInset;
        // The score link widens only past four digits: six digits give 2 × 18 = 36 pixels.
        if(digitCount > 4)
        {
            linkRect.width = (digitCount - 4) * UI_Score_LinkWidth;
        }
        else
        {
            linkRect.width = 0;
        }
        linkRect.x = rightRect.x - linkRect.width;
        linkRect.y = rightRect.y + 18;
        UI_ScoreLink.pixelInset = linkRect;

        Rect leftRect = UI_ScoreLeft.pixelInset;
        leftRect.x = linkRect.x - leftRect.width;
        leftRect.y = rightRect.y + 8;
        UI_ScoreLeft.pixelInset = leftRect;

        // Shorter scores start further right: one digit begins 16 + 53 pixels past the left cap,
        // while four or more begin 16 + 26.
        int pad=28;
        if (digitCount == 1)
            pad = 53;
        else if (digitCount == 2)
            pad = 42;
        else if (digitCount == 3)
            pad = 34;
        else 
            pad = 26;


        DrawNumbers(CurrentScore, (int)(leftRect.x + UI_NumberWidth+pad), (int)(leftRect.y + 30));

    }

    /// <summary>
    /// 显示数字，
    /// </summary>
    /// <param name="number"></param>
    /// <param name="startx"></param>
    /// <param name="starty"></param>
    void DrawNumbers(int number, int startx, int starty)
    {
        // Digits are spaced UI_Score_LinkWidth apart and drawn UI_NumberWidth square; the number
        // must not be negative, since GetNumbers parses each character as a digit.
        List<int> list = GetNumbers(number);
        for (int i = 0; i < list.Count; i++)
        {
            int numberIndex = list[i];
            GUITexture guiTex = GetGUITexture();
            guiTex.texture = CommonFuns.LoadTexture2D("Digital/" + numberIndex);
            Rect rect = guiTex.pixelInset;
            rect.x = startx + (UI_Score_LinkWidth * i);
            rect.y = starty;
            rect.width = UI_NumberWidth;
            rect.height = UI_NumberWidth;
            guiTex.pixelInset = rect;
        }
    }

}
