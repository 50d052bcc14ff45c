/*
 * Moves one fish back and forth until a bite, then pulls it onto the bait and records the catch. A
 * coroutine flips moveForward every 3 to 5 seconds, and Update reads it to choose the swim
 * direction while the fish is neither biting nor caught. Bite sets the flag that makes Update drag
 * the fish to the bait; on arrival the fish is parented to it, save writes its details to
 * PlayerPrefs and the manager is told once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FloatingFishScript : DataLoadSaveManager
{
    public FishScriptable fishData;

    public float speed;

    public bool biting;

    public bool caught;

    public float pullingForce;

    bool reportCatch = true;

    private fishingManager man;

    private WaitForSeconds wait;

    private Transform bait;

    bool moveForward;

    Vector3 dir;

    float t;

    Animator anim;

    private void Start()
    {
        moveForward = true;

        // Integer Random.Range excludes its max, so t is 3, 4 or 5 seconds.
        t = Random.Range(3, 6);

        anim = GetComponent<Animator>();

        bait = GameObject.FindGameObjectWithTag("Bait").transform;

        man = GameObject.FindGameObjectWithTag("Manager").GetComponent<fishingManager>();

        StartCoroutine(FishFloatingCoroutine());

        // Integer ranges again: x shifts by -3 to 2 and y by -1 to 1.
        transform.position = new Vector3(transform.position.x + Random.Range(-3, 3), transform.position.y + Random.Range(-1, 2), transform.position.z);
        dir = new Vector3(Random.Range(-.5f, .5f), 0, 1);
    }

    IEnumerator FishFloatingCoroutine()
    {
        while (true)
        {
            // Built each time, so every toggle waits the newly drawn t.
            wait = new WaitForSeconds(t);
            yield return wait;
            moveForward = !moveForward;
            t = Random.Range(3, 6);
        }
    }

    private void Update()
    {
        if (!biting && !caught)
        {
            if (moveForward)
            {
                // The forward step uses sin(π·y) for x instead of dir.x, so at y = 0.5 the fish
                // drifts sideways at full speed and at whole-number y not at all.
                transform.Translate(new Vector3(Mathf.Sin(Mathf.PI * transform.position.y), dir.y, dir.z) * speed * Time.deltaTime);
            }
            else
            {
                transform.Translate(dir * -speed * Time.deltaTime);
            }
        }
        else if (biting)
        {
            // Closes on the bait at 15 units per second; being within 0.1 counts as arrival.
            transform.position = Vector3.MoveTowards(transform.position, bait.position, Time.deltaTime * 15);
            if(Vector3.Distance(transform.position, bait.position) < 0.1f)
            {
                caught = true;
                transform.SetParent(bait.transform);
                biting = false;
                anim.SetBool("caught", true);
                save();

                // reportCatch makes sure caughtFish is reported only once per fish.
                if (reportCatch)
                {
                    man.caughtFish();
                    reportCatch = false;
                }
            }
        }
    }

    public void save()
    {
        Debug.Log("Fish Id = " + fishData.FishId);
        int missionFishIndex = 0;
        for (int i = 0; i < data.islands[data.selectedIslandIndex].islandMission[data.selectedMissionIndex].missionFishData.Count; i++)
        {
            if (data.islands[data.selectedIslandIndex].islandMission[data.selectedMissionIndex].missionFishData[i].fishData.FishId == fishData.FishId)
            {
                // If no mission entry matches, missionFishIndex stays 0.
                missionFishIndex = i;
                break;
            }
        }
        PlayerPrefs.SetInt("mIndex", missionFishIndex);
        PlayerPrefs.SetFloat("force", pullingForce);
        // A missing key reads as 0, so the first five catches get hp 3.
        if (PlayerPrefs.GetInt("TotalFishCaught") < 5)
        {
            PlayerPrefs.SetInt("hp", 3);
        }
        else
        {
            PlayerPrefs.SetInt("hp", (int)fishData.hp);
        }
        PlayerPrefs.SetInt("model", fishData.FishId);
        PlayerPrefs.SetInt("minPrice", (int)fishData.fishMinimumSellCost);
        PlayerPrefs.SetFloat("len", fishData.minFishLength);
        PlayerPrefs.SetString("name", fishData.name);
    }

    public void Bite()
    {
        // Only sets the flag; Update does the pull.
        biting = true;
    }
}
