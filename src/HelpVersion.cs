/*
 * Holds a TextMesh reference, and its frame hooks do nothing.
 */
using UnityEngine;

public class HelpVersion : MonoBehaviour
{
    public TextMesh Text;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
