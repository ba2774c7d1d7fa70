/*
 * Shows one heart per point of blood: Reset turns on the first BloodNum entries of hearts and
 * hides the rest.
 */
using UnityEngine;

public class HeartsControl : MonoBehaviour
{
    public GameObject[] hearts;

    private void Reset(int BloodNum)
    {
        // The loop always runs to 10, so hearts needs at least ten entries.
        for (int i = 0; i < 10; i++)
        {
            if (i < BloodNum)
            {
                hearts[i].SetActive(true);

            }
            else
            {
                hearts[i].SetActive(false);
            }
        }
    }

}
