/*
 * Shows the model picked by the PlayerPrefs "model" index whenever the object starts or is
 * enabled.
 */
using UnityEngine;

public class DeadFish : MonoBehaviour
{
    public GameObject[] Models;

    public Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        loadModel();
    }

    private void OnEnable()
    {
        loadModel();
    }
    

    // Update is called once per frame
    void Update()
    {

    }
    
    /// <summary>
    /// The index must lie within Models, and models activated earlier are not switched off.
    /// </summary>
    public void loadModel()
    {
        Models[PlayerPrefs.GetInt("model", 0)].SetActive(true);
        PlayerPrefs.GetInt("model", 0);
    }

    public void dance()
    {

    }
      
}
