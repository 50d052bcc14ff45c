/*
 * Spawns and steers a fish flock around one shared static goal position. In aquarium mode, Start
 * instantiates numFish default fish plus every fish saved in each tank, points each fish's Flock
 * at this manager and collects them. On roughly 0.5% of frames Update moves the goal to a random
 * point within swimLimits of this object. While the mouse is held outside the UI in aquarium mode,
 * the goal follows the cursor instead, and those random moves are blocked. Start also turns on fog
 * tinted to the main camera's background colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GlobalFlock : DataLoadSaveManager
{
    public int numFish = 20;
    public GameObject fishPrefab;
    public static int tankSize = 5;
    public List<GameObject> allFish = new List<GameObject>();
    public List<Flock> allFishFlock = new List<Flock>();


    /// <summary>
    /// Static, so every GlobalFlock instance shares and overwrites the same goal.
    /// </summary>
    public static Vector3 goalPos = Vector3.zero;

    public Vector3 swimLimits = new Vector3(5f, 5f, 5f);
    public GlobalFlock myFlock;
    public bool isAqurium;

    public bool isGettingInput;


    private Camera mainCamera;
    public void FishSpeed(float speedMult)
    {
        // Loops to numFish rather than allFish.Count, so allFish must already hold numFish
        // entries, which only the aquarium branch of Start creates; tank fish are not in allFish,
        // and the value is assigned as the speed rather than multiplied.
        for (int i = 0; i < numFish; i++)
        {
            allFish[i].GetComponent<Flock>().speed = speedMult;
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
        myFlock = this;
        if (isAqurium)
        {
            for (int i = 0; i < numFish; i++) //spawning default fish
            {
                // Integer Random.Range excludes its upper bound, so each offset is a whole number
                // from -10 to 9, independent of swimLimits.
                Vector3 pos = this.transform.position + new Vector3(Random.Range (-10,10), Random.Range(-10, 10), Random.Range(-10, 10));
                allFish.Add(Instantiate(fishPrefab, pos, Quaternion.identity, transform));
                allFishFlock.Add(allFish[i].GetComponent<Flock>());
                allFish[i].GetComponent<Flock>().flockManager = myFlock;
            }
            //spawning fish inside the tank
            for (int i = 0; i < data.fishTankData.Count; i++)
            {
                for (int j = 0; j < data.fishTankData[i].fishInTank.Count; j++)
                {
                    Vector3 pos = this.transform.position + new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10));
                    // Tank fish use each fish's aquarium prefab and are parented to the aquarium
                    // at tank index i, so AquariumManager's aquarium list needs an entry for every
                    // tank; they join allFishFlock but not allFish.
                    GameObject fishSpawned = Instantiate(data.fishTankData[i].fishInTank[j].fishTankScriptables.fishPrefabforAqurium, pos, Quaternion.identity, AquariumManager.instance.aquarium[i].transform);
                    AquariumManager.instance.aquriumFishList.Add(fishSpawned);
                    fishSpawned.GetComponent<Flock>().flockManager = myFlock;
                    allFishFlock.Add(fishSpawned.GetComponent<Flock>());

                }
            }
        }

        mainCamera = Camera.main;
        goalPos = transform.position;
        RenderSettings.fogColor = Camera.main.backgroundColor;
        RenderSettings.fogDensity = 0.022f;
        RenderSettings.fog = true;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(transform.position, swimLimits * 2); 

        Gizmos.color = new Color(0, 1, 0, 1.0f);

        Gizmos.DrawSphere(goalPos, 1.0f);
    }
    // Update is called once per frame
    void Update()
    {
        // 50 out of 10000 integer outcomes is a 0.5% chance per frame, about once every 200
        // frames.
        if (Random.Range(0, 10000) < 50 && !isGettingInput)
        {
            goalPos = this.transform.position + new Vector3(Random.Range(-swimLimits.x, swimLimits.x), Random.Range(-swimLimits.y, swimLimits.y), Random.Range(-swimLimits.z, swimLimits.z));
        }

        if (Input.GetMouseButton(0) && !IsPointerOverUIObject() && isAqurium == true)
        {
            isGettingInput = true;
            // The depth passed to ScreenToWorldPoint is the world z distance from camera to goal,
            // which keeps the goal at its current depth only when the camera faces along world z.
            float range = goalPos.z - mainCamera.transform.position.z;
            Vector3 mousePos = Input.mousePosition;
            mousePos.z = range;
            goalPos = mainCamera.ScreenToWorldPoint(mousePos);

        }
        else
        {
            // Releasing the mouse clears the flag, so random goal moves resume on the next frame.
            isGettingInput = false;
        }

    }

    private bool IsPointerOverUIObject()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        // Any UI hit under the pointer counts, and EventSystem.current must exist in the scene.
        return results.Count > 0;
    }
}
