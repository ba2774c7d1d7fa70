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
        float ft = Time.deltaTime * 2.0f;
        transform.Translate(0.0f, ft, 0.0f);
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
