/*
 * Drives the fishing screen's UI. While the cast slider is shown and no cast has happened, Update
 * sweeps the slider's value up to maxValue and back down to zero by elapsed seconds. Pressing cast
 * freezes the slider, hides the cast controls and grades where it stopped. The static delegates
 * let the rod and particle scripts react to cast and angler clicks without holding a reference,
 * and other scripts read the reel press flag every frame. Instance is assigned in Awake, so
 * readers should fetch it in Start or later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerFishGame : MonoBehaviour
{
    /// <summary>
    /// Subscribers add and remove themselves in OnEnable and OnDisable, and the click handlers
    /// below invoke these delegates directly.
    /// </summary>
    public delegate void OnFishLineCastClick();
    public static OnFishLineCastClick onCastButtonClick;
    public delegate void OnAnglerButtonCLick(int index);
    public static OnAnglerButtonCLick onAnglerButtonClick;

    public static GameManagerFishGame Instance { get => instance; set => instance = value; }

    public Slider fishLineCastSlider;
    public Text fishCaughtText;
    public GameObject castButton;
    public GameObject reelButton;
    public GameObject tipDialog;
    public GameObject anglerButton;
    public bool isGameCompleted;

    //soundFx
    public AudioSource soundFxAudioSource;
    public AudioSource reelAudioSource;
    public AudioClip[] audioClips;

    private static GameManagerFishGame instance;

    private bool isSliderFalling;
    private bool isFishLineCasted;
    public bool isReelButtonPressed;


    // Start is called before the first frame update
    void Start()
    {

    }

    private void Awake()
    {
        Instance = this;
    }

    public void CastFishLineRod()
    {
        onCastButtonClick();
        // Setting this stops Update's sweep, so the slider keeps the value the player stopped it
        // at.
        isFishLineCasted = true;
        castButton.SetActive(false);
        fishLineCastSlider.gameObject.SetActive(false);
        tipDialog.SetActive(false);
        // Grades by distance from maxValue. With maxValue 1, a value of 0.95 gives 0.05 and
        // "Perfect", 0.7 gives 0.3 and "Excelent", and 0.3 gives 0.7 and "Good".
        if (Mathf.Abs(fishLineCastSlider.maxValue - fishLineCastSlider.value) <= 0.1f)
        {
            ShowCastLineStatus("Perfect");
        }
        else if (Mathf.Abs(fishLineCastSlider.maxValue - fishLineCastSlider.value) <= 0.5f && Mathf.Abs(fishLineCastSlider.maxValue - fishLineCastSlider.value) > 0.1f)
        {
            ShowCastLineStatus("Excelent");
        }
        else
        {
            ShowCastLineStatus("Good");
        }
    }

    private void ShowCastLineStatus(string status)
    {
        fishCaughtText.gameObject.SetActive(true);
        fishCaughtText.text = status;
    }
    // Update is called once per frame
    void Update()
    {
        // The value moves one unit per second, so with maxValue 1 a full up-and-down cycle takes
        // about two seconds, and it changes direction on reaching maxValue or falling to zero.
        if (fishLineCastSlider.gameObject.activeSelf && !isFishLineCasted)
        {
            if (!isSliderFalling)
            {
                fishLineCastSlider.value += Time.deltaTime;
                if (fishLineCastSlider.value >= fishLineCastSlider.maxValue)
                {
                    isSliderFalling = true;
                }
            }
            else
            {
                fishLineCastSlider.value -= Time.deltaTime;
                if (fishLineCastSlider.value <= 0)
                {
                    isSliderFalling = false;
                }
            }
        }
    }

    public void PlayAudioClip(AudioClip clip)
    {
        // Starts the clip when the source is idle, and replaces any other clip that is playing,
        // but a request for the clip already playing is ignored so it does not restart.
        if (!soundFxAudioSource.isPlaying)
        {
            soundFxAudioSource.clip = clip;
            soundFxAudioSource.Play();
        }
        else if (soundFxAudioSource.isPlaying)
        {
            if (soundFxAudioSource.clip == clip)
            {
                return;
            }
            else
            {
                soundFxAudioSource.Stop();
                soundFxAudioSource.clip = clip;
                soundFxAudioSource.Play();
            }
        }
    }

    public void OnAnglerButtonClick()
    {
        // Sends the saved selected angler index to subscribers, which use it as an array index.
        onAnglerButtonClick(DataLoadSaveManager.data.selectedAnglerIndex);
    }

    public void OnPointerDownReelButton()
    {
        // RodScript reads this flag every frame to drive the reel animation, and the reel sound
        // plays only while the button is held.
        isReelButtonPressed = true;
        if (!reelAudioSource.isPlaying)
        {
            reelAudioSource.Play();
        }
    }

    public void OnPointerUpReelButton()
    {
        isReelButtonPressed = false;
        reelAudioSource.Stop();
    }

}
