/*
 * Plays the fish's jump out of the water. Jump, also bound to the space key, freezes the hooked
 * fish found by the "Enemy" tag and shows the swipe prompt; 2.3 real seconds later it restores
 * normal speed and unfreezes the fish. FakeJump loads the chosen model and, after its jump, starts
 * the fishing sequence and the rod's rope. crit applies the rod's critical damage, calls
 * divideTension with 2 and plays four explosion effects on the spine. Start must have found the
 * "Enemy" and "Rod" objects before any of these run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jumpFish : MonoBehaviour {
    public GameObject[] Models;
    public GameObject fishIcon;
    public GameObject Swipe;
    public GameObject SwipeGraphic;

    public GameObject Explosion1;
    public GameObject Explosion2;
    public GameObject Explosion3;
    public GameObject Explosion4;

    public GameObject Spine;

    private Animator anim;
    private GameObject fishi;
    private GameObject tempExplosion;

    public AudioSource outaWater;
    public AudioSource intoWater;
    private EZCameraShake.CameraShaker cs;
    public float Magnitude = 5;
    public float Roughness = 5;
    public float FadeOutTime = 1;


    private GameObject rod;


    public GameObject ReelButton;
    public GameObject offerButton;
    private void Start()
    {
        anim = GetComponent<Animator>();
        fishi = GameObject.FindGameObjectWithTag("Enemy");
        cs = EZCameraShake.CameraShaker.GetInstance("Shaker");
        rod = GameObject.FindGameObjectWithTag("Rod");
    }


private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Jump();
        }
    }

    public void SlapShake()
    {
        cs.ShakeOnce(Magnitude, Roughness, 0, FadeOutTime);
    }

    public void loadModel()
    {
        // The index saved under "model" must lie within Models.
        Models[PlayerPrefs.GetInt("model")].SetActive(true);
    }


    public void Jump()
    {
        // Coroutines are started by name, so renaming fly, fly2 or flash breaks these calls
        // without a compile error.
        StartCoroutine("fly");
    }

    public void FakeJump()
    {
        loadModel();
        StartCoroutine("fly2");
    }

    public void crit()
    {
        Time.timeScale = 1;
        fishi.GetComponent<StringFish>().critDamage(rod.GetComponent<Rod>().criticalDamage);
        fishi.GetComponent<StringFish>().divideTension(2);
        StartCoroutine("flash");
    }

    IEnumerator flash()
    {
        // The four effects spawn 0.1 real seconds apart, parented to Spine so they follow it, and
        // each is destroyed 1.5 seconds after it appears.
        Destroy(Instantiate(Explosion1, Spine.transform.position, Quaternion.identity, Spine.transform), 1.5f);
        yield return new WaitForSecondsRealtime(0.1f);
        Destroy(Instantiate(Explosion2, Spine.transform.position, Quaternion.identity, Spine.transform), 1.5f);
        yield return new WaitForSecondsRealtime(0.1f);
        Destroy(Instantiate(Explosion3, Spine.transform.position, Quaternion.identity, Spine.transform), 1.5f);
        yield return new WaitForSecondsRealtime(0.1f);
        Destroy(Instantiate(Explosion4, Spine.transform.position, Quaternion.identity, Spine.transform), 1.5f);
        yield return new WaitForSecondsRealtime(0.1f);
    }

    IEnumerator fly()
    {
        offerButton.SetActive(false);

        fishi.GetComponent<StringFish>().freeze();
        outaWater.Play();
        anim.SetTrigger("jump");
        Swipe.SetActive(true);
        SwipeGraphic.SetActive(true);
        fishIcon.SetActive(false);
        // Waits in real time, so the delay stays 2.3 seconds even if time has been slowed, and
        // then forces normal speed.
        yield return new WaitForSecondsRealtime(2.3f);
        Time.timeScale = 1;
        Swipe.SetActive(false);
        SwipeGraphic.SetActive(false);
        fishIcon.SetActive(true);

        fishi.GetComponent<StringFish>().unFreeze();
        intoWater.Play();

        offerButton.SetActive(true);
    }

    IEnumerator fly2()
    {
        outaWater.Play();
        anim.SetTrigger("jump");
        fishIcon.SetActive(false);
        // Unlike fly, this wait uses scaled time, so a lowered time scale lengthens it.
        yield return new WaitForSeconds(2.3f);
        Time.timeScale = 1;

        fishIcon.SetActive(true);
        fishi.GetComponent<StringFish>().StartFishingQue();
        rod.GetComponent<Rod>().intiateRope();
        intoWater.Play();
        // ReelButton is optional and is shown only if assigned.
        if(this.ReelButton != null)
        {
            this.ReelButton.SetActive(true);
        }
    }
}
