/*
 * Each time the store is enabled, refreshes the gold label and redraws all four item rows through
 * StoreControl; Start runs the same steps again.
 */
using UnityEngine;

public class Store : MonoBehaviour
{
	void OnEnable()
	{
		if(StoreControl.Instance)
			StoreControl.Instance.UpdateTotalGoldCount();
		Reset();
	}

	// Use this for initialization
	void Start()
	{
		OnEnable();
	}
	public void Reset()
	{
		if(StoreControl.Instance)
			StoreControl.Instance.reset();
	}
	private void HandleDataMgrEvent_GoldChanged(int newGoldCount)
	{
	}

	
}
