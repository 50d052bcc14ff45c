/*
 * Runs a cooldown button for a power-up aimed at the object tagged "Enemy" through its StringFish
 * component. Update counts the cooldown down, showing a shrinking silhouette and the blocker until
 * it drops below zero, then shows the highlight. Fire restarts the cooldown, shakes the "Shaker"
 * camera, resets tension and spawns the chosen angler's effect above the fish. It then deals
 * critical damage, and slack freezes the fish for 1.5 real seconds while powerUpInProgress is set.
 * The button sprite and the effect share the index data.selectedAnglerIndex.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Powerup : DataLoadSaveManager
{
    public Image sillouhete;
    public GameObject blocker;
    private Image buttonImage;
    public float cooldown = 5;
    public float counter;
    private GameObject fishi;
    public GameObject[] Effects;
    public Sprite[] anglerSprites;
    EZCameraShake.CameraShaker cs;

    public float Magnitude = 6;
    public float Roughness = 6;
    public float FadeOutTime = .8f;
    public GameObject highlight;
    // Use this for initialization
    void Start()
    {
        buttonImage = this.GetComponent<Image>();
        buttonImage.sprite = anglerSprites[data.selectedAnglerIndex];
        // The fish is cached once here. The flag writes in Fire and slack look the tag up again
        // each time.
        fishi = GameObject.FindGameObjectWithTag("Enemy");
        cs = EZCameraShake.CameraShaker.GetInstance("Shaker");
        // Starting at full cooldown makes the button unusable for the first cooldown seconds.
        counter = cooldown;
    }

    // Update is called once per frame
    void Update()
    {
        counter -= Time.deltaTime;
        if (counter > 0f)
        {
            sillouhete.gameObject.SetActive(true);
            highlight.SetActive(false);
            blocker.SetActive(true);
            // With cooldown 5 and counter 2, the fill is 0.4.
            sillouhete.fillAmount = counter / cooldown;
        }
        else
        {
            // At exactly zero neither branch runs, so the display keeps its state for that frame.
            if (counter < 0f)
            {
                sillouhete.gameObject.SetActive(false);
                blocker.SetActive(false);
                highlight.SetActive(true);
            }
        }
    }

    public void Fire()
    {
        GameObject.FindGameObjectWithTag("Enemy").GetComponent<StringFish>().powerUpInProgress = true;
        counter = cooldown;
        sillouhete.gameObject.SetActive(true);
        StartCoroutine("slack");

        cs.ShakeOnce(Magnitude, Roughness, 0, FadeOutTime);

        fishi.GetComponent<StringFish>().resetTension();
        Vector3 EffectPos = new Vector3(fishi.transform.position.x, fishi.transform.position.y + 4, fishi.transform.position.z);
        // The effect is parented to the fish so it follows it, 4 units above its origin, and is
        // removed after 4 seconds.
        GameObject Freeze = Instantiate(Effects[data.selectedAnglerIndex], EffectPos, Quaternion.identity, fishi.transform);
        Destroy(Freeze, 4f);
        // The int overload of Random.Range excludes the maximum, so damage is 40000 to 59999.
        fishi.GetComponent<StringFish>().critDamage(UnityEngine.Random.Range(40000, 60000));
    }

    public IEnumerator slack()
    {
        fishi.GetComponent<StringFish>().freeze();
        // Realtime waiting ignores Time.timeScale, so the unfreeze comes 1.5 real seconds later
        // even if time is slowed or paused.
        yield return new WaitForSecondsRealtime(1.5f);
        fishi.GetComponent<StringFish>().unFreeze();
        GameObject.FindGameObjectWithTag("Enemy").GetComponent<StringFish>().powerUpInProgress = false;
    }
}
