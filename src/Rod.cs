/*
 * Drives the fishing rod. On start it reads the selected gear's stats from data and saves the pull
 * strength under the "tension" PlayerPrefs key, where StringFish.load reads it as the fish's
 * tension maximum. It also picks the rod material by that same gear index. Each frame it sweeps
 * counter back and forth across the rodQTE slider. throwRod stops the sweep, judges where it
 * stopped, and after throwDelay fires onThrowCalls. The other public methods set the reel, left
 * and right Animator values, and StringFish calls right and left when it changes escape point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class Rod : DataLoadSaveManager
{
    private float counter = 1f;

    public float throwDelay;

    private bool rodQTEactive = true;
    public Slider rodQTE;
    public float speed;
    private bool countingUp = true;

    Animator anim;
    [SerializeField] fishingManager man;
    public float tension;

    public GameObject Perfect;

    public Material[] rodMaterilas;

    public SkinnedMeshRenderer rodRenderer;

    private bool renderLine;
    LineRenderer lr;
    GameObject stringPoint;
    public Transform hole1;
    public Transform hole2;
    public Transform hole3;
    public Transform hole4;
    public Transform hole5;
    public Transform hole6;

    public GameObject rope;

    public float criticalDamage;

    public float normalDamage;



    public GameObject below;
    public GameObject above;

    bool reel = false;

    public GameObject Handle;
    public GameObject Roter;

    public AudioSource perfect;

    public UnityEvent onThrowCalls;

    public void Start()
    {
        anim = GetComponent<Animator>();
        man = GameObject.FindGameObjectWithTag("Manager").GetComponent<fishingManager>();
        // tension, criticalDamage and normalDamage all come from one gear entry, and the same
        // index picks from rodMaterilas, so selectedGearIndex must be valid for both arrays.
        tension = data.rodsGearSetData[data.selectedGearIndex].rodGearSetData.pullStrength;
        criticalDamage= data.rodsGearSetData[data.selectedGearIndex].rodGearSetData.swipeDamage;
        normalDamage= data.rodsGearSetData[data.selectedGearIndex].rodGearSetData.fishingMastery;
        PlayerPrefs.SetFloat("tension", tension);
        rodRenderer.material = rodMaterilas[data.selectedGearIndex];
        lr = GetComponent<LineRenderer>();
        stringPoint = GameObject.FindGameObjectWithTag("StringPoint");
        right();
    }

    // Update is called once per frame
    void Update()
    {
        if(reel)
        {
            Handle.GetComponent<TweenRotation>().enabled = true;
            Roter.GetComponent<TweenRotation>().enabled = true;
        }
        else if(!reel)
        {
            Handle.GetComponent<TweenRotation>().enabled = false;
            Roter.GetComponent<TweenRotation>().enabled = false;
        }
        // Points 0 to 6 are written, so the LineRenderer needs at least seven positions.
        // renderLine turns on only through intiateRope, which also hides the rope object.
        if(renderLine)
        {
            lr.SetPosition(0, hole1.position);
            lr.SetPosition(1, hole2.position);
            lr.SetPosition(2, hole3.position);
            lr.SetPosition(3, hole4.position);
            lr.SetPosition(4, hole5.position);
            lr.SetPosition(5, hole6.position);
            lr.SetPosition(6, stringPoint.transform.position);
        }
        // This is written before counter moves, so the slider shows last frame's value.
        rodQTE.value = counter;
        if (rodQTEactive)
        {
            if (countingUp)
            {
                if (counter < rodQTE.maxValue)
                {
                    counter += Time.deltaTime * speed;
                }
                else if (counter > rodQTE.maxValue)
                {
                    counter = 499;
                    countingUp = false;

                }
            }
            else if (!countingUp)
            {
                if (counter > rodQTE.minValue)
                {
                    counter -= Time.deltaTime * speed;
                }
                else if (counter < rodQTE.minValue)
                {
                    counter = 1f;
                    countingUp = true;

                }
            }
        }
    }

    public void snap()
    {
        lr.enabled = false;
    }
    public void reelUp()
    {
        anim.SetBool("reel", false);
    }

    public void reelDown()
    {
        anim.SetBool("reel", true);
    }

    public void intiateRope()
    {
        rope.SetActive(false);
        renderLine = true;
    }

    public void right()
    {
        anim.SetBool("right", true);
        anim.SetBool("left", false);
    }

    public void left()
    {
        anim.SetBool("left", true);
        anim.SetBool("right", false);
    }

    public void tt()
    {
        anim.SetTrigger("throw");
    }

    public void throwRod()
    {
        StartCoroutine("onThrowCo");
        // Clearing this flag stops Update from moving counter, so the value judged below is where
        // the sweep stopped.
        rodQTEactive = false;
        print("Counter is : " + counter);
        man.initZone(0);
        // Both bounds are exclusive: a counter of 350 shows Perfect and plays the sound, while
        // exactly 319 or 410 does not.
        if(counter > 319 && counter < 410)
        {
            Perfect.SetActive(true);
            perfect.Play();
        }
    }

    /// <summary>
    /// Waits throwDelay seconds after the throw, then invokes the listeners; the null check covers
    /// an unassigned event.
    /// </summary>
    public IEnumerator onThrowCo()
    {
        yield return new WaitForSeconds(throwDelay);
        Debug.Log("Invoke On Throw");
        if (onThrowCalls != null)
        {
            onThrowCalls.Invoke();
        }
    }
}
