/*
 * Shows elapsed whole seconds in a GUIText, starting at 0 and adding one each second after the
 * first.
 */
using UnityEngine;

public class Test_PasteTime : MonoBehaviour {
	GUIText text;
	int CurrentSecond;
	// Use this for initialization
	void Start () {
		text = GetComponent<GUIText>();
		text.text = "0";
		CurrentSecond = 0;
		InvokeRepeating("SetSecond",1f,1);
	}
	
	void SetSecond () {
		CurrentSecond++;
		text.text = CurrentSecond.ToString();
	}
}
