/*
 * Activates a fish object by index; the component publishes itself as the static instance in
 * Start.
 */
using UnityEngine;
public class mExitReward : MonoBehaviour
{
    public static mExitReward instance;
    public GameObject[] fishes;
    void Start()
    {
        instance = this;
    }

    public void UnlockedFish(int fishId)
    {
        fishes[fishId].SetActive(true);
    }
}
