/*
 * Holds the shadow under the runner after detaching it from any parent. x and z follow the runner,
 * y snaps to one of three floor heights chosen while grounded, and the shadow is kept at least
 * 0.21 below the runner.
 */
using UnityEngine;

public class PlayerShadow : MonoBehaviour {



    public GameObject PlayerGo;

    private Transform PlayerTrans;
    private CharacterController PlayerCC;
    private Vector3 ShadowPos;
    private float PlayerInitY = -0.63f;

    private float minDistanceBetweenPlayerAndShadow;
	void Start () {
        transform.parent = null;
        ShadowPos = transform.position;
        PlayerTrans = PlayerGo.transform;
        ShadowPos.x = PlayerTrans.position.x;
        ShadowPos.z = PlayerTrans.position.z;
        ShadowPos.y = -0.84f;
        minDistanceBetweenPlayerAndShadow = PlayerInitY - ShadowPos.y;
        PlayerCC = PlayerGo.GetComponent<CharacterController>();
	}
	
	void Update () {
        ShadowPos.x = PlayerTrans.position.x;
        ShadowPos.z = PlayerTrans.position.z;
        // Height bands are measured from -0.63: more than 1 below picks -2.45, more than 1 above
        // picks 0.815, and anything else picks -0.84.
        if (PlayerCC.isGrounded)
        {
            float nowY = PlayerTrans.position.y;
            if (nowY - PlayerInitY < -1)
            {
                ShadowPos.y = -2.45f;
            }
            else if (nowY - PlayerInitY > 1)
            {
                ShadowPos.y = 0.815f;
            }
            else
            {
                ShadowPos.y = -0.84f;
            }
        }

        // The minimum gap is -0.63 minus -0.84, which is 0.21. Example: grounded at y 0.5 picks
        // 0.815, and the shadow is then pushed down to 0.29.
        if (PlayerTrans.position.y - ShadowPos.y < minDistanceBetweenPlayerAndShadow)
        {
            ShadowPos.y = PlayerTrans.position.y - minDistanceBetweenPlayerAndShadow;
        }

        transform.position = ShadowPos;
	}
}
