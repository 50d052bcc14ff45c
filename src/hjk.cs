/*
 * Each time this object is enabled, it deactivates both o and p.
 */
using UnityEngine;

public class hjk : MonoBehaviour
{
    public GameObject o;
    public GameObject p;    
    void OnEnable()
    {
        o.SetActive(false);
        p.SetActive(false);
    }
}
