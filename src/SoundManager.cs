using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource Web;
    public AudioSource Land;
    public AudioSource Death;
    public AudioSource Jump;

    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, so other scripts reading instance in Awake or earlier Start calls see
        // null.
        instance = this;

    }


}
