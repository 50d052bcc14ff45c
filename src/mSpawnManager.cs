/*
 * Releases enemies in waves by kill count. Every two seconds, starting five seconds in, it checks
 * whether levelManager's kills have reached the threshold of the current wave. If they have, it
 * invokes that wave's callback and activates the wave's enemies.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.Managers;
using UnityEngine.Events;


public class mSpawnManager : MonoBehaviour
{
    public bool isAlreadyInScene;
    public GameObject[] enemiesToOn;
    public Level levelManager;

    public int[] wavesAtKills;
    public int[] enemiesAtWaves;

    public GameObject[] wavesMarkers;
    public UnityEvent[] NextWaveCallbacks;

    private int currentWave;//inidcates that the first wave is yet to be activated, start with 0 for the first wave
    private int enemiesSpawned;

    void Start()
    {
        InvokeRepeating("myUpdate", 5, 2);
    }
    
    void myUpdate()
    {
        // NextWaveCallbacks and enemiesAtWaves need at least as many entries as wavesAtKills,
        // since they are read with the same index.
        if (currentWave < wavesAtKills.Length)
        {
            // At most one wave starts per check; thresholds {0, 5} start the first wave on the
            // first check and the second once kills reach 5.
            if (levelManager.currentKills >= wavesAtKills[currentWave])
            {
                if (NextWaveCallbacks[currentWave] != null)
                {
                    NextWaveCallbacks[currentWave].Invoke();
                }
                nextWave();
            }
        }
    }

    void nextWave()
    {
        // Enemies are taken from enemiesToOn in order, continuing from where the previous wave
        // stopped; with enemiesAtWaves {3, 4} the first wave turns on entries 0 to 2 and the
        // second 3 to 6, so enemiesToOn needs the sum of all counts.
        for (int i=0;i< enemiesAtWaves[currentWave];i++)
        {
            enemiesToOn[enemiesSpawned].SetActive(true);
            enemiesSpawned++;
        }
        currentWave++;

        // After the increment this shows the marker of the upcoming wave, so wavesMarkers[0] is
        // never shown here.
        if (wavesMarkers != null && currentWave < wavesMarkers.Length)
        {
            wavesMarkers[currentWave].SetActive(true);
        }
    }
}
