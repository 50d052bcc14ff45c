/*
 * Holds the rod info array in a singleton that keeps the first instance alive across scene loads
 * and destroys later duplicates.
 */
using UnityEngine;

public class mRodsListContainer : MonoBehaviour
{
    public RodsCollection[] rodsInfo;
    public static mRodsListContainer instance;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }
}
