using UnityEngine;
using UnityEngine.Events;

public class lvlstartcalls : MonoBehaviour
{
    public UnityEvent calls;
    public float counter = 0.8f;


    bool done;

    // Start is called before the first frame update
    void Start()
    {
        counter = 0.8f;



    }
    private void OnEnable()
    {
        counter = 0.8f;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only once per component lifetime, since done is never cleared, even when OnEnable
        // resets counter.
        if (!done && counter>=0)
        {

            if (calls != null)
                calls.Invoke();




            done = true;
        }
        
    }
}
