/*
 * Draws an integer as a row of digit objects, keeping a separate pool of instances for each digit
 * value 0–9 and reusing inactive ones. DrawNumbers hides every pooled digit and splits the number
 * with CommonFuns.GetNumbers. It then lays the digits out left to right from a start position,
 * with scale and spacing multiplied by currentZoom. DoZoomAnim makes Update grow the zoom from 1
 * to 1.5 and back, redrawing at the default position each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberShow : MonoBehaviour {
	
	private List<NumberList> CurrentNumbers;
	
	public GameObject[] GoldNumbers;
	
	public GameObject NumberParent;
	public GameObject NumberPosition;
	public float NumberWidth;
	public float NumberHeight;
	
	public float NumberInterval;
	
	private StoreManager StoreMgr;
	private DataManager DataMgr;
	
	// Use this for initialization
	void Start () 
	{
		InitNumbersContainer();
	}
	
	private void InitNumbersContainer()
	{
		if(CurrentNumbers == null)
		{
			CurrentNumbers = new List<NumberList>();
			// GetNumberGameObject indexes both this list and GoldNumbers by digit value, so both
			// need an entry for each of the ten digits.
			for(int i = 0;i<10;i++)
			{
				NumberList nl = new NumberList();
				CurrentNumbers.Add(nl);
			}
			
			// currentZoom's field default is 0, which would draw digits at zero scale. Setting it
			// here on first use keeps plain draws at full size.
			zoomAnim = false;
			currentZoom = 1.0f;
		}
	}
	
	public void ClearCurrentNumbers()
	{
		if(CurrentNumbers != null)
		{
			foreach(NumberList nl in CurrentNumbers)
			{
				foreach(GameObject go in nl.Numbers)
				{
					go.SetActive(false);
				}
			}
		}
		else
		{
			InitNumbersContainer();
		}
	}
	
	private GameObject GetNumberGameObject(int i)
	{
		GameObject ret = null;
		
		if(CurrentNumbers == null)
		{
			InitNumbersContainer();
		}
		
		NumberList nl = CurrentNumbers[i];
		if(nl.Numbers.Count > 0)
		{
			foreach(GameObject go in nl.Numbers)
			{
				if(!go.activeSelf)
				{
					// 不是激活状态所以, 这里把它激活, 再拿出来用
					ret = go;
					ret.SetActive(true);
					break;
				}
			}
		}
		
		if(ret == null)
		{
			// A new instance is made only when every pooled copy of this digit is already shown.
			// For example, 11 needs two "1" objects. The pool grows and is never trimmed.
			ret = Instantiate(GoldNumbers[i]) as GameObject;
			nl.Numbers.Add(ret);
		}
		return ret;
	}
	
	public void DrawNumbers_DefaultPos(int number)
	{
		DrawNumbers(number,NumberPosition.transform.localPosition.x,NumberPosition.transform.localPosition.y,NumberParent);
	}
	
	public void DrawNumbers(int number, float startx, float starty,GameObject goparent)
	{
		ClearCurrentNumbers();
		
		List<int> numbers = CommonFuns.GetNumbers(number);
		// 先把纬度计算出来, 之后从前往后画
		for(int i = 0;i<numbers.Count;i++)
		{
			int n = numbers[i];
			GameObject digit = GetNumberGameObject(n);
			// Digits are reparented on every draw, so the same pool can draw under different
			// parents.
			digit.transform.parent = goparent.transform;
			digit.transform.localScale = 
				new Vector3(NumberWidth * currentZoom,NumberHeight * currentZoom,0.0001f);
			Vector3 position = digit.transform.localPosition;
			// 数字的坐标
			position.x = startx + i * NumberInterval * currentZoom;
			position.y = starty;
			position.z = -0.02f;
			digit.transform.localPosition = position;
			digit.transform.localEulerAngles = Vector3.zero;
		}
	}
	
	private class NumberList
	{
		public List<GameObject> Numbers;
		public NumberList()
		{
			Numbers = new List<GameObject>();
		}
	}
	
	private bool zoomAnim = false;
	private int zoomDir = 0;
	private float currentZoom = 0;
	
	private int animnumber = 0;
	// Update is called once per frame
	void Update () 
	{
		
		if(zoomAnim)
		{
			// Zoom changes by one unit per second, so it takes about 0.5 s to reach 1.5 and about
			// 0.5 s to return. It can overshoot 1.5 by one frame's step, and it is clamped to
			// exactly 1 on the way down.
			currentZoom += zoomDir * Time.smoothDeltaTime;
			if(currentZoom >= 1.5f)
			{
				zoomDir = -1;
			}
			if(zoomDir < 0 && currentZoom <= 1.0f)
			{
				currentZoom = 1.0f;
				zoomAnim = false;
				
			}
			DrawNumbers_DefaultPos(animnumber);	
		}
	}
	
	/// <summary>
	/// During a running animation only the number to draw is updated; the zoom does not restart.
	/// </summary>
	public void DoZoomAnim(int animnum)
	{
		animnumber = animnum;
		if(zoomAnim)
		{
			return;
		}
		zoomAnim = true;
		zoomDir = 1;
		currentZoom = 1.0f;
	}
}
