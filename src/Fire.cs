/*
 * Emits fire particles only while Player is within 40 units, checking every 0.1 seconds after a
 * one-second delay.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    public Player Player;
    private ParticleEmitter Emitter;

    void Start()
    {
        Emitter = GetComponent<ParticleEmitter>();
        InvokeRepeating("CheckFire", 1, 0.1f);
    }

    void CheckFire()
    {
        // Player must be assigned, or every check throws.
        if (Vector3.Distance(Player.transform.position, transform.position) < 40)
        {
            Emitter.emit = true;
        }
        else
        {
            Emitter.emit = false;
        }
    }
}
