/*
 * Invokes onEscapeCalls when a collider tagged "Enemy" leaves this trigger volume.
 */
using UnityEngine;
using UnityEngine.Events;

public class failTrigger : MonoBehaviour
{
    public UnityEvent onEscapeCalls;
    /// <summary>
    /// Unity calls this only for trigger colliders, and only when one of the two objects has a
    /// Rigidbody.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {

            if (onEscapeCalls != null)
            {
                onEscapeCalls.Invoke();
            }

        }
    }
}
