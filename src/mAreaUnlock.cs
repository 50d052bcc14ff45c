/*
 * Whenever enabled, activates each area whose own name is stored in PlayerPrefs with a nonzero
 * value; it never deactivates them.
 */
using UnityEngine;

public class mAreaUnlock : MonoBehaviour
{
    public GameObject athens,ciaro;
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt(athens.name, 0) != 0)
        {
            athens.SetActive(true);

        }
        if (PlayerPrefs.GetInt(ciaro.name, 0) != 0)
        {
            ciaro.SetActive(true);

        }
    }
}
