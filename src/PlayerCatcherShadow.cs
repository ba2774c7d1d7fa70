/*
 * Keeps a shadow under the chaser by copying its x and z and sitting 0.1 above the player shadow's
 * height.
 */
using UnityEngine;

public class PlayerCatcherShadow : MonoBehaviour
{
    public GameObject Catcher;
    public PlayerShadow PlayerShadow;

    void Start()
    {
    }

    /// <summary>
    /// LateUpdate runs after every Update, so it reads the chaser's position after that frame's
    /// move.
    /// </summary>
    void LateUpdate()
    {
        Vector3 selfPos = this.transform.position;
        selfPos.x = this.Catcher.transform.position.x;
        selfPos.z = this.Catcher.transform.position.z;
        selfPos.y = this.PlayerShadow.transform.position.y + 0.1f;
        this.transform.position = selfPos;
    }
}
