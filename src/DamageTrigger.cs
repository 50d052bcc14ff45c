/*
 * While a collider tagged "Enemy" stays in this trigger, it damages the StringFish found at Start,
 * shakes the "Shaker" camera and shows damage particles. Entering gives one larger hit and plays
 * the sound. Staying gives repeated hits spaced by a random cooldown that Update counts down.
 * Exiting calls cOut and stops the particles and sound.
 */
using UnityEngine;
using EZCameraShake;

//The idea is to do damage to the enemy.
public class DamageTrigger : MonoBehaviour
{
    public StringFish fishi;
    public GameObject damageParticles;
    public AudioSource dmg;
    /// <summary>
    /// Cooldown in seconds before the next stay hit. Update lowers it each frame and each hit
    /// resets it to between 0.1 and 1.5 s, so hits land at random intervals while the enemy
    /// overlaps.
    /// </summary>
    private float timer;
    private CameraShaker cs;
    private Rod rod;

    public float Magnitude = 0.2f;
    public float Roughness = 1f;
    public float FadeOutTime = 0.3f;



    private void Start()
    {
        fishi = GameObject.FindGameObjectWithTag("Enemy").GetComponent<StringFish>();
        cs = CameraShaker.GetInstance("Shaker");
        rod = FindObjectOfType<Rod>();
    }

    private void Update()
    {
        timer -= Time.deltaTime;
    }
   
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            if (timer < 0)
            {
                fishi.cIn();
                cs.ShakeOnce(Magnitude, Roughness, 0f, FadeOutTime);
                fishi.damage(Random.Range(1000f, rod.normalDamage));
                timer = Random.Range(0.1f, 1.5f);
                damageParticles.SetActive(true);
            }
        }
    }
    
    private void OnTriggerEnter(Collider other)
    {
        // This runs before the tag check, so a collider of any tag entering the trigger changes
        // the fish's destination.
        fishi.changeDestination();
        if (other.CompareTag("Enemy"))
        {
            damageParticles.SetActive(true) ;
            fishi.damage(Random.Range(15000f, rod.normalDamage));
            cs.ShakeOnce(Magnitude, Roughness, 0f, FadeOutTime);
            dmg.Play();
        }
    }
    
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            fishi.cOut();
            damageParticles.SetActive(false);
            dmg.Stop();
        }
    }
}
