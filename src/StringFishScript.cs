/*
 * Shows angler particle effects. On the angler click event it activates the effect at the given
 * index, which must lie within anglerParticels. After five real-time seconds it deactivates every
 * effect in the array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StringFishScript : MonoBehaviour
{
    public Transform[] fishPoints;
    public ParticleSystem[] anglerParticels;
    public ParticleSystem splashParticles;

    private WaitForSecondsRealtime waitTime;
    private Vector3 targetPosition;

    private void OnEnable()
    {
        GameManagerFishGame.onAnglerButtonClick += PlayParticles;
    }

    private void OnDisable()
    {
        GameManagerFishGame.onAnglerButtonClick -= PlayParticles;
    }

    private void PlayParticles(int index)
    {
        anglerParticels[index].gameObject.SetActive(true);
        StartCoroutine(StopPlayingParticles());
    }

    IEnumerator StopPlayingParticles()
    {
        // Realtime waiting ignores Time.timeScale, and each click starts its own timer, so an
        // earlier timer can hide an effect turned on by a later click.
        waitTime = new WaitForSecondsRealtime(5f);
        yield return waitTime;
        for (int i = 0; i < anglerParticels.Length; i++)
        {
            anglerParticels[i].gameObject.SetActive(false);
        }
    }

    IEnumerator AssignRandomPositionToStringFish()
    {
        // The random wait is picked once, as whole seconds from 5 to 9, and reused on every pass
        // until the game completes.
        waitTime = new WaitForSecondsRealtime(Random.Range(5, 10));


        while (!GameManagerFishGame.Instance.isGameCompleted)
        {
            yield return waitTime;
        }
    }
}
