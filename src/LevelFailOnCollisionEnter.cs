/*
 * Invokes the LevelFail event when something whose collider tag contains "Player" collides with
 * this object; every collision is logged, whatever it hits.
 */
using UnityEngine;
using UnityEngine.Events;

public class LevelFailOnCollisionEnter : MonoBehaviour
{
    public UnityEvent LevelFail;

    void OnCollisionEnter(Collision c)
    {
        Debug.Log("Level-Fail On Drown");
        // This is a substring match, so a tag such as "PlayerBody" also triggers the event.
        if(c.collider.tag.Contains("Player"))
        if (LevelFail != null)
        {
            LevelFail.Invoke();
        }    
    }
}
