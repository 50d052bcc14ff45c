/*
 * Shows w while an Enemy-tagged collider is inside this trigger and hides it again on exit. After
 * ACTIVVV, the first entry of any collider, tagged or not, activates x and starts the ftueTip on
 * y, once only.
 */
using UnityEngine;

public class warning : MonoBehaviour
{

    public GameObject w;
    public GameObject x;
    public GameObject y;

    bool shown;
    bool activated;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            w.SetActive(true);
        }

        if (!shown && activated)
        {
            shown = true;

            if (x != null)
            {
                x.SetActive(true);
            }

            if (y != null)
            {
                y.gameObject.GetComponent<ftueTip>().STARTED(0);
            }
        }
    }

    public void ACTIVVV()
    {
        activated = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            w.SetActive(false);
        }
    }

}
