/*
 * On enable, shows either the success or the fail panel according to
 * RankManager.Instance.IsGameSuccess. On success it spawns particles and uploads the score, and
 * disabling destroys that particle instance.
 */
using UnityEngine;

public class ChallengeGameOverUI_Control : MonoBehaviour {

    public GameObject gameSuccess;

    public GameObject gameFail;  

	public GameObject particles;

	private GameObject particleInstance;


	void Start () {
	 
	}
    
	void OnEnable()
	{
		
		if (RankManager.Instance.IsGameSuccess)
        {
            gameSuccess.SetActive(true);
            gameFail.SetActive(false);
			// The instance is kept so OnDisable can destroy it.
			particleInstance = (GameObject) GameObject.Instantiate(particles);

            SystemControl.Instance.UploadFraction();
        }
        else
        {
            gameFail.SetActive(true);
            gameSuccess.SetActive(false);
        }
		
	}

	//on disable
	void OnDisable()
	{
		Destroy(particleInstance);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
