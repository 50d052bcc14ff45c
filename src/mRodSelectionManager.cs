/*
 * Sets up the in-game rod from the saved gear index, choosing its material and line tension. It
 * periodically slides an offer button in and out and pauses the game while the offer screen is
 * open. When a rewarded video finishes, it either sets the money balance, if SetFailOffer was
 * called first, or resets the powerup's cooldown and counter. In both cases time resumes one real
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DRAVOLIN.Managers;




public class mRodSelectionManager : DataLoadSaveManager

{

    private int selectedRod;
    public Material[] rodsMaterials;
    public GameObject rodMesh;
    public Rod rod;
    public Powerup powerup;
    public GameObject offerScreen;
    public GameObject VideoNotAvalibleScreen;
    public GameObject buttonOffer;
    public GameObject failOffer;

    private bool isFailOffer;
    private bool isOfferShow;
    void Start()
    {
        
        // data comes from DataLoadSaveManager. selectedGearIndex indexes both rodsGearSetData and
        // rodsMaterials, so the two must hold matching entries.
        selectedRod = data.selectedGearIndex;
        Debug.Log("Sleceted Rod" + data.rodsGearSetData[selectedRod].rodGearSetData.name);
        rodMesh.GetComponent<Renderer>().material = rodsMaterials[selectedRod];
        rod.tension =  data.rodsGearSetData[selectedRod].rodGearSetData.pullStrength;
        // The first call comes after 20 seconds and then every 15, each one flipping the button
        // between shown and hidden.
        InvokeRepeating("CheckMyUpdate", 20, 15);

    }


    private void OnEnable()
    {
        // Any other enabled subscriber to the same event, such as RewardedFishUnlocked, also runs
        // when a video completes.
        AdsPlugin.Instance.onCompleteRewardedVideo += CompleteReward;
    }

    private void OnDisable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= CompleteReward;
    }

    public void ShowRewardedVideo()
    {
        if (AdsPlugin.Instance.rewardedAvailable())
        {
            AdsPlugin.Instance.showRewardedVideo();
        }
        else
        {
            VideoNotAvalibleScreen.SetActive(true);
        }
    }

    public void CheckMyUpdate()
    {


        isOfferShow = !isOfferShow;


        

        buttonOffer.GetComponent<TweenPosition>().enabled = true;
        if(isOfferShow)
        {
            buttonOffer.GetComponent<TweenPosition>().PlayForward();
        }
        else
        {
            buttonOffer.GetComponent<TweenPosition>().PlayReverse();
        }
    }

    public void SetFailOffer()
    {
        isFailOffer = true;
    }

    void CompleteReward()
    {
        StartCoroutine("Reset");

        offerScreen.SetActive(false);
        VideoNotAvalibleScreen.SetActive(false);
       
        if (isFailOffer)
        {
            // Replaces the balance with 20000 rather than adding; the offer is used up.
            PlayerPrefs.SetInt("money", 20000);
            failOffer.SetActive(false);
            isFailOffer = false;
            return;
        }
        else 
        {
            if(powerup != null)
            {
                powerup.cooldown = 1;
                powerup.counter = 0;
            }           
        }

        isFailOffer = false;
    }

    IEnumerator Reset()
    {
        
        // A realtime wait is needed because OfferButtonPress sets timeScale to 0, and a scaled
        // WaitForSeconds would not finish under that setting.
        yield return new WaitForSecondsRealtime(1);
        Time.timeScale = 1;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        offerScreen.SetActive(false);
        VideoNotAvalibleScreen.SetActive(false);
        
    }

    public void OfferButtonPress()
    {
        Time.timeScale = 0;
        offerScreen.SetActive(true);
        VideoNotAvalibleScreen.SetActive(false);
    }



}
