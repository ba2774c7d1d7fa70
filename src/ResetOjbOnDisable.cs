using UnityEngine;

public class ResetOjbOnDisable : MonoBehaviour 
{
	public GameObject Object;
	// Use this for initialization
	void Start () 
	{
	
	}
	void OnDisable() 
	{
		Object.SetActive(false);
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
