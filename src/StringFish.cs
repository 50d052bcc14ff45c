/*
 * Runs the hooked fish during a fight. load reads the bar count, move speed and the rod's saved
 * tension from PlayerPrefs, and StartFishingQue then switches on the per-frame loop. Each frame
 * the fish moves toward its destination, tension climbs while reeled and drains while released,
 * and the sliders refresh. damage and critDamage drain HP bar by bar and fire onDeathCalls once,
 * while a full tension gauge fires onSnapCalls once. The reel and freeze methods choose where the
 * fish heads, and changeDestination picks which escape point a release returns to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StringFish : MonoBehaviour
{
    public float speed = 25f;
    public float tensionFactor = 300f;

    int mIndex;


    bool notFrozen = true;
    public float HPperBar;
    int hpBars;
    float currentHPperBar;
    float hp;
    float totalHp;
    /// <summary>
    /// Holds the HP at the last jump checkpoint; load sets it to totalHp, so the first jump is
    /// measured from full health.
    /// </summary>
    float hpAtLastJump;

    float tension;
    float totalTension;

    bool cage;
    bool dead = false;
    bool snap = false;
    public bool powerUpInProgress;

    [Range(0.1f, 0.5f)]
    public float jumpPercentage = 0.2f;

    Rigidbody rb;
    Animator anim;

    bool reel;

    bool fishingStarted;

    public Slider hpSlider;
    public Slider hpSliderSilhoute;
    public Slider tensionSlider;
    public Slider tensionSliderSilhoute;

    public GameObject tensionOutline;

    public Image fill;
    public Image fillSilhoute;

    public Text hpMultiplyerText;

    public Text dmgText;

    public GameObject fishOutline;

    public Slider logoHP;
    public Image logoFill;
    Rod rod;

    public float jumpEventsDelay;
    public UnityEvent onJumpCalls;
    public UnityEvent onDeathCalls;
    public UnityEvent onSnapCalls;

    public Transform escapePoint1;
    public Transform escapePoint2;
    public Transform pullPoint;
    Transform destination;
    Transform lastDestination;

    public Text critText;

    public GameObject crit;

    public AudioSource snapsound;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rod = GameObject.FindGameObjectWithTag("Rod").GetComponent<Rod>();
        destination = transform;
        // Starting at its own transform keeps the fish still until a reel call sets a destination,
        // and escapePoint1 is the default return point.
        lastDestination = escapePoint1;
    }

    // Update is called once per frame
    void Update()
    {
        if (fishingStarted)
        {
            if (hpMultiplyerText != null)
            {
                hpMultiplyerText.text = hpBars.ToString();
            }


            hpSlider.value = currentHPperBar;
            hpSliderSilhoute.value = currentHPperBar;
            logoHP.value = currentHPperBar;
            tensionSlider.value = tension;
            tensionSliderSilhoute.value = tension;
            // The outline shows at 85% of the maximum: with totalTension 400 it appears from 340
            // upward.
            if (tension == 0)
            {
                tensionOutline.SetActive(false);
            }
            else if (tension != 0)
            {
                float tensionRatio = tension / totalTension;
                if (tensionRatio >= 0.85)
                {
                    tensionOutline.SetActive(true);
                }
                else if (tensionRatio < 0.85)
                {
                    tensionOutline.SetActive(false);
                }
            }
            float step = speed * Time.deltaTime; // calculate distance to move

            transform.position = Vector3.MoveTowards(transform.position, destination.position, step);

            if (reel)
            {
                if (tension < totalTension)
                {
                    // Tension rises at 0.9 and falls at 1.1 times tensionFactor per second. At the
                    // default 300 that is +270 while reeling and -330 when released, so releasing
                    // drains faster than reeling fills.
                    tension += Time.deltaTime * tensionFactor * 0.9f;
                }
                else if (tension >= totalTension)
                {
                    // Tension is clamped at the maximum. The snap flag then keeps later frames
                    // from replaying the event and sound.
                    tension = totalTension;

                    if (!snap)
                    {
                        if (onSnapCalls != null)
                        {
                            onSnapCalls.Invoke();
                            snapsound.Play();
                            snap = true;
                        }
                    }
                }
            }
            else if (!reel)
            {
                if (tension > 0)
                {
                    tension -= Time.deltaTime * tensionFactor * 1.1f;
                }
                else if (tension <= 0)
                {
                    tension = 0;
                }
            }
        }

        // With totalHp 1000 and jumpPercentage 0.2, a jump follows after more than 200 is lost
        // since the last one, but only while cage is set. The checkpoint still moves when a
        // power-up blocks the event.
        if (hp < hpAtLastJump)
        {
            float jumpThreshold = totalHp * jumpPercentage;
            if (cage && hpAtLastJump - hp > jumpThreshold)
            {
                hpAtLastJump = hp;
                if (onJumpCalls != null && !powerUpInProgress)
                {
                    onJumpCalls.Invoke();
                }


            }
        }
    }

    /// <summary>
    /// A delayed form of the jump event, which checks powerUpInProgress after the wait rather than
    /// before it.
    /// </summary>
    public IEnumerator onJumpCo()
    {
        yield return new WaitForSeconds(jumpEventsDelay);
        if (onJumpCalls != null && !powerUpInProgress)
        {
            onJumpCalls.Invoke();
        }
    }

    /// <summary>
    /// Reeling drags the fish toward pullPoint and makes Update raise tension. The call is ignored
    /// while frozen.
    /// </summary>
    public void reelDown()
    {
        if (notFrozen)
        {
            reel = true;
            destination = pullPoint;
        }
    }

    /// <summary>
    /// Releasing sends the fish back to lastDestination. While frozen, it stays on pullPoint and
    /// reel keeps its value, so tension goes on rising if the line was reeled when freeze came.
    /// </summary>
    public void reelUp()
    {
        if (notFrozen)
        {
            reel = false;
            destination = lastDestination;
        }
        else if (!notFrozen)
        {
            destination = pullPoint;
        }
    }

    /// <summary>
    /// Pins the fish to pullPoint and blocks reelDown and changeDestination until unFreeze.
    /// unFreeze then returns it to lastDestination whatever the reel state.
    /// </summary>
    public void freeze()
    {
        Debug.Log("freeze");
        notFrozen = false;
        destination = pullPoint;
    }

    public void unFreeze()
    {
        Debug.Log("melted");
        notFrozen = true;
        destination = lastDestination;
    }

    /// <summary>
    /// cage gates the jump check in Update. HP lost while cage is off still counts toward the next
    /// jump, because the checkpoint only moves inside that check.
    /// </summary>
    public void cIn()
    {
        cage = true;
    }

    public void cOut()
    {
        cage = false;
    }

    public void changeDestination()
    {
        if (notFrozen)
        {
            // The integer maximum is exclusive, so the pick is 1 or 2. Only lastDestination changes;
            // the fish goes there on the next release.
            switch (Random.Range(1, 3))
            {
                // escapePoint1 flips the outline 180 degrees about Y, and escapePoint2 leaves it
                // unrotated; each turns the rod animation to match.
                case 1:
                    lastDestination = escapePoint1;
                    fishOutline.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 180, 0);
                    rod.right();

                    break;

                case 2:
                    lastDestination = escapePoint2;
                    fishOutline.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                    rod.left();
                    break;
            }
        }
    }

    public void activate()
    {
        load();
    }

    public void StartFishingQue()
    {
        // Update relies on values set by load. Without a prior load, totalTension is 0, so the
        // first reeled frame clamps tension straight to the snap.
        fishingStarted = true;
        reelUp();
    }

    public void load()
    {
        mIndex = PlayerPrefs.GetInt("mIndex");
        speed = PlayerPrefs.GetFloat("force");
        hpBars = PlayerPrefs.GetInt("hp");
        // The "hp" key holds a bar count, so 3 bars with HPperBar 500 give a totalHp of 1500.
        totalHp = HPperBar * hpBars;

        hp = totalHp;
        hpAtLastJump = totalHp;

        logoHP.value = HPperBar;

        hpSlider.maxValue = HPperBar;
        hpSliderSilhoute.maxValue = HPperBar;
        currentHPperBar = HPperBar;

        // The rod's saved pull strength becomes the tension maximum, and then the live value
        // starts at 0.
        tension = PlayerPrefs.GetFloat("tension");
        totalTension = tension;
        tensionSlider.maxValue = tension;
        tensionSliderSilhoute.maxValue = tension;
        tension = 0;
        tensionSlider.value = 0;
    }

    public void damage(float i)
    {

        // Switching the text off and on within one call re-runs OnEnable on it, so the popup
        // restarts on every hit.
        fillSilhoute.gameObject.SetActive(true);
        dmgText.gameObject.SetActive(false);
        dmgText.text = i.ToString();
        dmgText.gameObject.SetActive(true);
        dmgText.gameObject.GetComponent<TweenPosition>().enabled = true;
        dmgText.gameObject.GetComponent<TweenAlpha>().enabled = true;

        hp -= i;

        if (hp <= 0)
        {
            hp = 0;
        }

        // Excess damage does not carry into the next bar: with 30 left, a hit of 50 refills the
        // bar to a full HPperBar, not HPperBar minus 20.
        currentHPperBar -= i;

        if (currentHPperBar <= 0 && hpBars > 0)
        {
            currentHPperBar = HPperBar;
            Color temp = new Color(Random.value, Random.value, Random.value);
            fill.color = temp;
            logoFill.color = temp;
            fillSilhoute.color = temp;
            hpBars--;
        }

        // Death needs hpBars at 0 and the refilled bar emptied again. With 1 bar of 100, the first
        // 100 damage refills the bar and drops hpBars to 0, and a further 100 fires onDeathCalls;
        // dead then stops repeats.
        if (hpBars <= 0 && currentHPperBar <= 0)
        {

            if (onDeathCalls != null && dead == false)
            {
                onDeathCalls.Invoke();
                dead = true;
            }
        }

    }

    /// <summary>
    /// Uses the same HP and death handling as damage, but shows the crit object and critText
    /// instead of restarting dmgText.
    /// </summary>
    public void critDamage(float i)
    {
        fillSilhoute.gameObject.SetActive(true);
        critText.text = i.ToString();
        crit.gameObject.SetActive(true);

        hp -= i;

        if (hp <= 0)
        {
            hp = 0;
        }

        currentHPperBar -= i;

        if (currentHPperBar <= 0 && hpBars > 0)
        {
            currentHPperBar = HPperBar;
            Color temp = new Color(Random.value, Random.value, Random.value);
            fill.color = temp;
            logoFill.color = temp;
            fillSilhoute.color = temp;
            hpBars--;
        }

        if (hpBars <= 0 && currentHPperBar <= 0)
        {

            if (onDeathCalls != null && dead == false)
            {
                onDeathCalls.Invoke();
                dead = true;
            }
        }
    }

    /// <summary>
    /// Sets tension to 1, not 0, so the release branch still subtracts once before it clamps to 0.
    /// </summary>
    public void resetTension()
    {
        tension = 1;
    }

    /// <summary>
    /// An f of 2 halves the tension; float division by 0 gives infinity, or NaN when tension is 0.
    /// </summary>
    public void divideTension(float f)
    {
        tension = tension / f;
    }

}
