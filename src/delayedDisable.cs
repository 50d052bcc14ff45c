/*
 * Deactivates its GameObject once delay seconds have passed. OnEnable resets the countdown, so
 * each re-enable starts a fresh wait.
 */
using UnityEngine;

public class delayedDisable : MonoBehaviour
{
    public float delay = 1;
    float counter;

    private void OnEnable()
    {
        counter = delay;
    }

    void Start()
    {
        counter = delay;
    }

    void Update()
    {
        counter -= Time.deltaTime;
        
        if (counter < 0)
        {
            gameObject.SetActive(false);
        }

    }
}
