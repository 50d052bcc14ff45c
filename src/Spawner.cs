/*
 * On Start, places one copy of each AIagents prefab at the spawn point with the same index, under
 * AIParent. Respawn waits the given time plus 5 seconds, then creates the prefab matching Name
 * among eight named fields at a random spawn point, names it Name and parents it under "_AGENTS".
 * isGameOver only stops new respawns from being scheduled; ones already waiting still run.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {

	/// <summary>
	/// The first Spawner to run Awake keeps this slot. Later ones are never registered.
	/// </summary>
	public static Spawner instance;
	public GameObject alpha;
	public GameObject bravo;
	public GameObject charlie;
	public GameObject delta;
	public GameObject echo;
	public GameObject foxtrot;
	public GameObject gamma;
	public GameObject omega;

	public GameObject[] AIagents; 
	public GameObject[] spawnPoints;
	public GameObject AIParent; 
    public bool isGameOver;


	private void Awake()
	{
		if (instance == null) {
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {

		if (AIagents != null && spawnPoints != null && AIParent != null) {
			for (int i = 0; i < AIagents.Length; i++) {
				// Agent i uses spawn point i, so spawnPoints needs at least as many entries as
				// AIagents.
				Instantiate (AIagents [i], spawnPoints [i].transform.position, spawnPoints[i].transform.rotation, AIParent.transform);
			}
		}else{
			Debug.LogError ("One or More Variables are NULL in Spawner");
		}
	}


    public void Respawn(string Name, float time)
    {
        if (isGameOver) return;

        StartCoroutine(DelayedRespawn(Name, time));
    }

    IEnumerator DelayedRespawn(string Name, float time)
    {
        // A time of 3 spawns the copy 8 seconds later.
        yield return new WaitForSeconds(time + 5f);

        Respawn2(Name);
    }

    public void Respawn2(string Name)
    {
        GameObject target = null;
        // Matching is exact and case-sensitive. A name not listed leaves target null.
        switch (Name)
        {
            case "alpha":
                target = alpha;
                break;
            case "bravo":
                target = bravo;
                break;
            case "charlie":
                target = charlie;
                break;
            case "delta":
                target = delta;
                break;
            case "echo":
                target = echo;
                break;
            case "foxtrot":
                target = foxtrot;
                break;
            case "gamma":
                target = gamma;
                break;
            case "omega":
                target = omega;
                break;
        }
        if (instance != null)
        {
            // The int overload excludes the maximum, so any index from 0 to Length-1 can be
            // chosen. The registered instance's spawn points are used, not this object's own.
            int randomSpanwpoint = Random.Range(0, instance.spawnPoints.Length);

            if (!gameObject) Debug.Log("GameObject Null");
            if (!instance.spawnPoints[randomSpanwpoint]) Debug.Log("spawnPosition Null");

            GameObject go = Instantiate(target, instance.spawnPoints[randomSpanwpoint].transform.position, Quaternion.identity);
            go.name = Name;
            go.transform.SetParent(GameObject.Find("_AGENTS").transform);
        }
    }
}
