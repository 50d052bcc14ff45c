using UnityEngine;

public class enItem : MonoBehaviour
{
    public GameObject obj;

    public void eeeenable()
    {
        obj.SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Enables obj at startup as well as through eeeenable; obj must be assigned.
        obj.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
