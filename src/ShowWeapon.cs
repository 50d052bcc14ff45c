/*
 * Hides every listed weapon at start, then shows or hides one weapon by its index in Weapons,
 * which must lie within the array.
 */
using UnityEngine;

public class ShowWeapon : MonoBehaviour
{
    public GameObject[] Weapons;

    // Start is called before the first frame update
    void Start()
    {
        foreach(GameObject g in Weapons)
        {
            g.SetActive(false);
        }
    }

    public void ShowMeleeWeapon(int index)
    {
        Weapons[index].SetActive(true);
    }

    public void HideMeleeWeapon(int index)
    {
        Weapons[index].SetActive(false);
    }

  
}
