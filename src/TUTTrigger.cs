/*
 * The first time a Player-tagged collider stays inside, marks the current tutorial step to
 * auto-continue and disables the parent object.
 */
using UnityEngine;

public class TUTTrigger : MonoBehaviour
{
    bool Done;
    private void OnTriggerStay(Collider other)
    {
        if (Done)
            return;
        if(other.tag=="Player")
        {
            Done = true;
            TUTManager.instance.CurrentElement.AutoContinue = true;
            transform.parent.gameObject.SetActive(false);
        }
    }
}
