/*
 * Shows SystemControl's current count as one prefab from Numbers, swapping it only when the count
 * changes, with both the old and the new object cycled through Pool.
 */
using UnityEngine;

public class ShowDragCount : MonoBehaviour
{
	public GameObject[] Numbers;
	public GameObject GO_Position;
	private GameObject previousGO = null;
    
	/// <summary>
	/// Starting at -1 ensures the first observed count differs, so a digit appears on the first
	/// frame.
	/// </summary>
	private int previousCount = -1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        SystemControl systemContolIns = SystemControl.Instance;
        if (systemContolIns != null)
        {
            int currentCount = systemContolIns.GetCurrentDrugCount();
            if (currentCount != previousCount)
            {
                if (previousGO != null)
                {
                    // FreeObject does not deactivate, so that is done here; the object waits in
                    // the list for its old count until that count returns.
                    Pool.GetInstance().FreeObject("GAMEUI_NUMBER" + previousCount.ToString(), previousGO);
                    previousGO.SetActive(false);
                }

                // The count doubles as the Numbers index, so it must lie inside the array.
                GameObject currentGo = Pool.GetInstance().GetGameObject("GAMEUI_NUMBER" + currentCount.ToString(), Numbers[currentCount], Vector3.zero, Vector3.zero);
                currentGo.transform.parent = GO_Position.transform;
                currentGo.transform.localPosition = Vector3.zero;
                currentGo.transform.localEulerAngles = Vector3.zero;
                currentGo.transform.localScale = new Vector3(0.3f, 0.4f, 0.3f);

                previousCount = currentCount;
                previousGO = currentGo;

            }
        }
    }
}
