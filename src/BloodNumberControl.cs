using UnityEngine;

public class BloodNumberControl : MonoBehaviour
{
    private Color col;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0.0f, Time.deltaTime * 2.0f, 0.0f);
        col = gameObject.renderer.material.color;
        if (col.a <= 0.0f)
        {
            Destroy(gameObject);
        }
        else
        {
            col.a -= 0.02f;
            gameObject.renderer.material.color = col;
        }
    }
}
