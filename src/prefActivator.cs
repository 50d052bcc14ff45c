/*
 * Activates each object in objects whose name is stored as 1 in PlayerPrefs, both at Start and
 * once more after three seconds. It never deactivates any.
 */
using UnityEngine;

public class prefActivator : MonoBehaviour
{
    private float counter = 3;

    public GameObject[] objects;

    private bool done = false;

    // Start is called before the first frame update
    void Start()
    {
        counter = 3;
        ActivateSavedObjects();
    }

    void Update()
    {
        counter -= Time.deltaTime;

        // done keeps the delayed pass to a single run.
        if (counter < 0 && !done)
        {
            done = true;
            ActivateSavedObjects();
        }
    }

    private void ActivateSavedObjects()
    {
        foreach (GameObject go in objects)
        {
            if (PlayerPrefs.GetInt(go.name, 0) == 1)
            {
                go.SetActive(true);
            }
        }
    }
}
