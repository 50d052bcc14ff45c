/*
 * Once ACTIVATEEEE sets actv, every later enable immediately deactivates this object again.
 */
using UnityEngine;

public class decOnEn : MonoBehaviour
{
    public bool actv;
    private void OnEnable()
    {
        if (actv)
        {
            gameObject.SetActive(false);
        }
    }

    public void ACTIVATEEEE()
    {
        actv = true;
    }
}
