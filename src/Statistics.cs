using UnityEngine;
using System.Collections.Generic;

//统计类
public class Statistics : MonoBehaviour {
    public int CurrentGoldCount ;
    public int CurrentScore;
    public int CurrentMeter; //米.
	// Use this for initialization
	void Start () {
        CurrentGoldCount = 0;
        CurrentScore = 0;
       
	}

    
	// Update is called once per frame
	void Update () {
	
	}

   

    
    /// <summary>
    /// 获取数字长度
    /// </summary>
    /// <returns></returns>
    public int GetNumberLength(int number)
    {
        return number.ToString().Length;
    }




    /// <summary>
    /// 获取数字，按顺序放进列表
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public List<int> GetNumbers(int number)
    {
        string str = number.ToString();
        char[] charArr = str.ToCharArray();
        List<int> list = new List<int>();
        foreach (char c in charArr)
        {
            list.Add(int.Parse(c.ToString()));
        }

        return list;
    }


    
}
