using UnityEngine;

public class testUIinput : MonoBehaviour 
{
	public bool IsSelected;
	// Use this for initialization
	void Start () 
	{
	
	}
	void OnEnable() 
	{
		UIInput input = GetComponent<UIInput>();
		input.isSelected = IsSelected;
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
