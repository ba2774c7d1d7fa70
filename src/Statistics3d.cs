/*
 * Draws numbers in 3D with instances of a digit prefab and computes the final score. Each
 * background strip has right, middle and left pieces: the middle is stretched for each digit past
 * three, and the other pieces are moved to touch it. DrawNumbers then places one prefab per digit,
 * textured from "Digital/<digit>", under the given parent. Digit objects move from CurrentNumbers
 * to CachedNumbers on clear and are reused last in, first out. CalculateScore weights distance by
 * difficulty bands from PlayerIns and adds 100 per gold.
 */
using UnityEngine;
using System.Collections.Generic;

public class Statistics3d : Statistics {


    ////恩...单例吧，在里游戏
    public static Statistics3d Instance;
    public Player PlayerIns;
    public Camera ForeCamera;


    /// <summary>
    /// 3d版本的数字模型
    /// </summary>
    public GameObject Prefab_NumberIns;

    public GameObject Go_DistanceRight;
    public GameObject GO_DistanceMiddle;
    public GameObject GO_DistanceLeft;
    public GameObject Go_ScoreNumberParent;

    public GameObject GO_GoldRight;
    public GameObject GO_GoldMiddle;
    public GameObject GO_GoldLeft;
    public GameObject Go_GoldNumberParent;
    

    /// <summary>
    /// Serves as digit width and height, as the spacing between digits, and as the middle piece's
    /// width per extra digit, so all three stay in step.
    /// </summary>
    float ScoreMiddleScale = 0.035f;

    Vector3 scaleRight;//old x 0.037  now 0.028
    Vector3 posRight;
    Vector3 scaleMiddle;
    Vector3 posmiddle;
    Vector3 scaleLeft;
    Vector3 posLeft;

    Vector3 scaleRight_Gold;//old x 0.037  now 0.028
    Vector3 posRight_Gold;
    Vector3 scaleMiddle_Gold;
    Vector3 posmiddle_Gold;
    Vector3 scaleLeft_Gold;
    Vector3 posLeft_Gold;


    List<GameObject> CurrentNumbers = new List<GameObject>();
    List<GameObject> CachedNumbers = new List<GameObject>();
    Shader NumberShader;


    
    // Use this for initialization
    void Start()
    {
        // Instance is set only in Start, so other scripts see it unset until this component has
        // started.
        Instance = this;
        NumberShader = Shader.Find("Unlit/Transparent");
    }

    /// <summary>
    /// 清空所有的number number
    /// </summary>
    void ClearCurrentNumbers()
    {
        // Digits are only moved to the cache, not hidden, so they stay where they were drawn until
        // DrawNumbers reuses and repositions them.
        foreach (GameObject numIns in CurrentNumbers)
        {
            CachedNumbers.Add(numIns);
        }
        CurrentNumbers.Clear();
    }

    /// <summary>
    /// 设置米的数字区域
    /// </summary>
    void SetMeterUIs()
    {
        posRight = Go_DistanceRight.transform.localPosition;
        SetMeterBackgound();

        int length = GetNumberLength(CurrentMeter);
        float startPos = 0;
        // The start x moves left with the digit count so the number ends near the right piece;
        // three digits start 0.075 left of it, and six or more start from the left edge of the
        // stretched middle.
        if (length == 1)
        {
            startPos = posRight.x - 0.033f;
        }
        else if (length == 2)
        {
            startPos = posRight.x - 0.055f;
        }
        else if (length == 3)
        {
            startPos = posRight.x - 0.075f;
        }
        else if (length == 4)
        {
            startPos = posRight.x - 0.11f;
        }
        else if (length == 5)
        {
            startPos = posRight.x - 0.143f;
        }
        else
        {
            startPos = GO_DistanceMiddle.transform.localPosition.x - GO_DistanceMiddle.transform.localScale.x / 2;
        }

        DrawNumbers(CurrentMeter, startPos, posRight.y + 0.005f, Go_ScoreNumberParent);
    }

    /// <summary>
    /// 设置米的数字区域背景图
    /// </summary>
    void SetMeterBackgound()
    {
        scaleRight = Go_DistanceRight.transform.localScale;//old x 0.037  now 0.028
        posRight = Go_DistanceRight.transform.localPosition;
        scaleMiddle = GO_DistanceMiddle.transform.localScale;
        posmiddle = GO_DistanceMiddle.transform.localPosition;
        scaleLeft = GO_DistanceLeft.transform.localScale;
        posLeft = GO_DistanceLeft.transform.localPosition;

        int length = GetNumberLength(CurrentMeter);
         // The middle widens by 0.035 per digit beyond three: five digits give 0.07, and three or
         // fewer give zero width.
         if (length - 3 > 0)
         {
             scaleMiddle.x = (length - 3) * ScoreMiddleScale;
             GO_DistanceMiddle.transform.localScale = scaleMiddle;
             posmiddle.x = posRight.x - scaleRight.x / 2 - scaleMiddle.x / 2;
             GO_DistanceMiddle.transform.localPosition = posmiddle;
         }
         else
         {
             scaleMiddle.x = 0;
             GO_DistanceMiddle.transform.localScale = scaleMiddle;
         }
        
        posmiddle.y = posRight.y;
        // Placing the middle after the branch covers both cases; with zero width its centre falls
        // on the right piece's left edge, so the left piece ends up touching the right piece.
        posmiddle.x = posRight.x - scaleRight.x / 2 - scaleMiddle.x / 2;
        GO_DistanceMiddle.transform.localPosition = posmiddle;
        
        
        posLeft.y = posRight.y;
        // Example: a right piece at x = 0 with width 0.028 and a 0.07 middle puts the middle at
        // -0.049, and a 0.03-wide left piece at -0.099.
        posLeft.x = posmiddle.x - scaleMiddle.x / 2 - scaleLeft.x / 2;
        GO_DistanceLeft.transform.localPosition = posLeft;
    }

    /// <summary>
    /// 3d版本的金币ui
    /// </summary>
     void SetGoldUIs()
    {
        // Must run first, because it refreshes posRight_Gold and the middle piece that the start
        // position below reads.
        SetGoldBackground();

        int length = GetNumberLength(CurrentGoldCount);
        float startPos = 0;
        if (length == 1)
        {
            startPos = posRight_Gold.x + 0.05f;
        }
        else if (length == 2)
        {
            startPos = posRight_Gold.x + 0.04f;
        }
        else if (length == 3)
        {
            startPos = posRight_Gold.x + 0.025f;
        }
        else
        {
            // Four or more digits start 0.06 right of the middle piece's left edge.
            startPos = GO_GoldMiddle.transform.localPosition.x - GO_GoldMiddle.transform.localScale.x / 2 + 0.06f;
        }

        DrawNumbers(CurrentGoldCount, startPos, posRight_Gold.y - 0.008f, Go_GoldNumberParent);
    }

    /// <summary>
    /// 3d版本的金币背景
    /// </summary>
    void SetGoldBackground()
    {
        scaleRight_Gold = GO_GoldRight.transform.localScale;
        posRight_Gold = GO_GoldRight.transform.localPosition;
        scaleMiddle_Gold = GO_GoldMiddle.transform.localScale;
        posmiddle_Gold = GO_GoldMiddle.transform.localPosition;
        scaleLeft_Gold = GO_GoldLeft.transform.localScale;
        posLeft_Gold = GO_GoldLeft.transform.localPosition;

        int length = GetNumberLength(CurrentGoldCount);
        if (length - 3 > 0)
        {
            scaleMiddle_Gold.x = (length - 3) * ScoreMiddleScale;
            GO_GoldMiddle.transform.localScale = scaleMiddle_Gold;
            posmiddle_Gold.x = posRight_Gold.x - scaleRight_Gold.x / 2 - scaleMiddle_Gold.x / 2;
            GO_GoldMiddle.transform.localPosition = posmiddle_Gold;
        }
        else
        {
            scaleMiddle_Gold.x = 0;
            GO_GoldMiddle.transform.localScale = scaleMiddle_Gold;
        }

        //左边一直在动不需要设它的大小
        posLeft_Gold.x = posmiddle_Gold.x - scaleMiddle_Gold.x / 2 - scaleLeft_Gold.x / 2;
        // Unlike the meter strip, only x is set here, and the middle piece moves only when it is
        // stretched, so with three or fewer digits the left piece is placed relative to the
        // middle's current position.
        GO_GoldLeft.transform.localPosition = posLeft_Gold;
    }

    GameObject GetNumberGameObject()
    {
        GameObject numberIns = null;
        // Reused objects keep their layer; only new instances are put on the "Fore" layer.
        if (CachedNumbers.Count > 0)
        {
            numberIns = CachedNumbers[CachedNumbers.Count - 1];
            CachedNumbers.RemoveAt(CachedNumbers.Count - 1);
        }
        else
        {
            numberIns = (GameObject)GameObject.Instantiate(Prefab_NumberIns);
            numberIns.layer = LayerMask.NameToLayer("Fore");
        }

        CurrentNumbers.Add(numberIns);
        return numberIns;
    }

    /// <summary>
    /// 3d版本的显示数字。
    /// </summary>
    /// <param name="number"></param>
    /// <param name="startx"></param>
    /// <param name="starty"></param>
    /// <param name="numberParent"></param>
    void DrawNumbers(int number, float startx, float starty, GameObject numberParent)
    {
        List<int> list = GetNumbers(number);
        for (int i = 0; i < list.Count; i++)
        {
            int numberIndex = list[i];
            GameObject numberIns = GetNumberGameObject();
            numberIns.transform.parent = numberParent.transform;
            // Zero z scale flattens each digit, and the spacing below equals the x scale, so
            // digits sit edge to edge: from startx 0.1 they land at 0.1, 0.135 and 0.17.
            numberIns.transform.localScale = new Vector3(ScoreMiddleScale, ScoreMiddleScale, 0);
            // Reading renderer.material gives each digit its own material instance, and the
            // texture is loaded again on every call.
            numberIns.renderer.material.mainTexture = CommonFuns.LoadTexture2D("Digital/" + numberIndex);
            numberIns.renderer.material.shader = NumberShader;
            Vector3 vec = numberIns.transform.localPosition;
            vec.x = startx + i * ScoreMiddleScale;
            vec.y = starty;
            vec.z = -0.012f;
            numberIns.transform.localPosition = vec;
        }
    }

	/// <summary>
	/// 计算出当前分数
	/// </summary>
    /// <returns></returns>
    public int CalculateScore()
    {
		// Starts from 100 points per gold, then adds distance band by band: band i covers
		// DifficultyMeters[i] meters at weight i + 1, and the last band takes all remaining
		// distance. With bands [100, 200], 350 meters and 2 gold: 200, then 100 × 1 gives 300,
		// then the last band takes 250 × 2 for 800. Zero or negative distance adds nothing, and
		// DifficultyMeters must not be empty when distance is positive.
		CurrentScore = 0;
        CurrentScore = CurrentGoldCount * 100;
        int temMeter = CurrentMeter;	//	移动距离
        int sameMeter = 0;	//	间隔相同的难度下移动距离
        int difficultyMediator = 0;	//	难度调节系数
        while (temMeter > 0)
        {
            float currentDifficulty = PlayerIns.DifficultyMeters[difficultyMediator];
            if (temMeter >= currentDifficulty)
            {
                if (difficultyMediator >= (PlayerIns.DifficultyMeters.Length-1))
                {
                    sameMeter = temMeter;
                    temMeter = 0;
                }
                else
                {
                    sameMeter = PlayerIns.DifficultyMeters[difficultyMediator];
                    temMeter -= sameMeter;
                }
            }
            else
            {
                // Distance shorter than the current band is scored entirely at this band's weight
                // and ends the loop.
                sameMeter = temMeter;
                temMeter = 0;
            }
            CurrentScore += ((difficultyMediator + 1) * sameMeter);
            difficultyMediator++;
        }
        return CurrentScore;
    }
}
