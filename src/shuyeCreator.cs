using UnityEngine;

public class shuyeCreator : MonoBehaviour {
    
    public GameObject shuye;
    public int MaxNum;
    public Camera ForeCamera;
    ShuyeControl sc;
    
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}
}
