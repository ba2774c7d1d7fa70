/*
 * This drives an end-of-run panel. Reset hides every badge, shows the first JiBais entry and asks
 * NumberShow to draw a percentage of about 20. Once NumberShowed is called, the first ChengHaos
 * badge appears transparent at double size. Update then fades it in and shrinks it to normal size
 * over about a second, then spawns ChengHaoAnimPrefab and plays a sound. Reset must run first,
 * because it looks up NumberShow.
 */
using UnityEngine;

public class GameFail : MonoBehaviour
{
    public GameObject ChengHaoAnimPrefab;
    public GameObject[] JiBais;
    public GameObject[] ChengHaos;
    PauseMenu PM;
    NumberShow NS;

    public bool ShowChengHao = false;

    GameObject CurrentGo;
    Material CurrentMaterial;
    Color CurrentColor;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (ShowChengHao)
	    {
            CurrentColor.a += Time.deltaTime;
            if (CurrentColor.a >= 1f)
            {
                CurrentColor.a = 1f;
                ShowChengHao = false;

                // The prefab spawns only once, because ShowChengHao was cleared just above.
                GameObject go = (GameObject) Instantiate(ChengHaoAnimPrefab);
                go.transform.position = CurrentGo.transform.position;
                MusicManager.Instance.PlayBaiBaoXiang();
            }
	        CurrentMaterial.SetColor("_TintColor", CurrentColor);
	        // Scale mirrors alpha: at alpha 0.25 the scale is 1.75, and it reaches 1 when the
	        // badge is fully opaque.
	        float scale = 2f - CurrentColor.a;
            CurrentGo.transform.localScale = new Vector3(scale, scale, scale);
	    }
	}

    public void Reset()
    {
        ShowChengHao = false;
        PM = gameObject.GetComponent<PauseMenu>();
        NS = gameObject.GetComponent<NumberShow>();
        for (int i = 0; i < JiBais.Length; i++)
        {
            JiBais[i].SetActive(false);
        }

        for (int i = 0; i < ChengHaos.Length; i++)
        {
            ChengHaos[i].SetActive(false);
        }


        int index = 0;
        int view = 20;
        // The integer Random.Range leaves out its upper bound, so view is 17 to 22 and the clamp
        // never changes it.
        view += Random.Range(-3, 3);
        view = Mathf.Clamp(view, 10, 98);
        JiBais[index].SetActive(true);

        NS.DrawNumbers_DefaultPos(view);
    }

    void NumberShowed()
    {
		if(PM == null)
			PM = gameObject.GetComponent<PauseMenu>();

        ShowChengHao = true;
        int index = 0;
        GameObject badge = ChengHaos[index];
        badge.SetActive(true);
        CurrentGo = badge;
        CurrentMaterial = badge.renderer.material;
        CurrentColor = CurrentMaterial.GetColor("_TintColor");
        CurrentColor.a = 0f;
        CurrentMaterial.SetColor("_TintColor", CurrentColor);
        badge.transform.localScale = new Vector3(2,2,2);
    }
}
