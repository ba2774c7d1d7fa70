/*
 * Keeps the landing-dust sprite under the runner on the UI layer and hides it once its sprite
 * animation stops. PlayerControl activates it and calls Play on each landing.
 */
using UnityEngine;

public class PlayerFloorLight : MonoBehaviour {
    public GameObject Player;
    public Camera UI_Camera;
    private Vector3 pos;

    UISpriteAnimation Anim;


	void Start () {
        Anim = GetComponent<UISpriteAnimation>();
	}
	
	void Update () {

        pos.x = Player.transform.position.x;
        pos.z = Player.transform.position.z;
        pos.y = Player.transform.position.y - 1f;
        pos = Camera.main.WorldToScreenPoint(pos);
        pos = UI_Camera.ScreenToWorldPoint(pos);
        transform.position = pos;

        if (Anim != null)
        {
            if (Anim.isPlaying == false)
            {
                gameObject.SetActive(false);
            }
        }
	}


    /// <summary>
    /// Play can run before Start on a just-activated object, so the animation is fetched here as
    /// well. Reset restarts the animation.
    /// </summary>
    public void Play()
    {
        if (Anim == null)
        {
            Anim = GetComponent<UISpriteAnimation>();
            pos = transform.position;
        }
        Anim.Reset();
        pos.y = Player.transform.position.y - 1f;
    }
}
