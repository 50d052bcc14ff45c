using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class fish : MonoBehaviour
{
    public string Name;
    [Range(1,500)]
    public int hp;
    public float pullingForce;
    public int price;
    public float speed = 4;
    public int ModelIndex;
    public GameObject bait;
    
    private GameObject uw;
    private Animator anim;
    public float legnth = 1.1f;
    private fishingManager man;
    public bool biting;
    public bool caught;
    private bool reportCatch = true;

    void Start()
    {
        anim = GetComponent<Animator> ();
        man = GameObject.FindGameObjectWithTag("Manager").GetComponent<fishingManager>();
        bait = GameObject.FindGameObjectWithTag("Bait").gameObject;
        // The integer overload excludes its upper bound, so this picks 1, 2 or 3 and sets exactly
        // one idle animation flag.
        switch (UnityEngine.Random.Range(1, 4))
        {
            case 1:
                anim.SetBool("one", true);
                break;

            case 2:
                anim.SetBool("two", true);
                break;

            case 3:
                anim.SetBool("three", true);
                break;         
        }

    }

    private void Update()
    {
        if (biting)
        {
            anim.SetBool("bite", true);
            // Calculate the speed that matches the float speed.
            float step = speed * Time.deltaTime; 
            // Move our character towards the bait
            transform.position = UnityEngine.Vector3.MoveTowards(transform.position, bait.transform.position, step); 

            //Once the character is in the bait make it a child of the bait and save the data
            if (Vector3.Distance(transform.position, bait.transform.position) < .1)
            {
                transform.parent = bait.transform;
                biting = false;
                caught = true;
                anim.SetBool("caught", true);
                save();
                // reportCatch makes caughtFish fire only once for this fish.
                if (reportCatch)
                {
                    man.caughtFish();
                    reportCatch = false;
                }
            }
            else
            {
                // This branch sits inside the biting check, so biting is true here and the
                // translate never runs.
                if (!biting && !caught)
                {
                    transform.Translate(transform.forward * Time.deltaTime * 5);
                }
            }
        }
      
    }
    //Save the caught fish so we can pass the ModelIndex to become the on screen model for the player
    public void save()
    {
        // "mIndex" and "model" both hold ModelIndex, and the results panel reads "mIndex" as its
        // fish index.
        PlayerPrefs.SetInt("mIndex", ModelIndex);
        PlayerPrefs.SetFloat("force", pullingForce);
        PlayerPrefs.SetInt("hp", hp);
        PlayerPrefs.SetInt("model", ModelIndex);
        PlayerPrefs.SetInt("price", price);
        PlayerPrefs.SetFloat("len", legnth);
        PlayerPrefs.SetString("name", Name);
    }

    public void bite()
    {
        biting = true;
    }
}
