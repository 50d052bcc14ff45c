/*
 * Reacts to a finished rewarded video in one of two modes chosen by the static rewardedValue. In
 * mode 1 it grants the rod whose ID was stored by SetRodsIDToUnlock. Any other value unlocks the
 * first locked fish and shows the exit reward screen. GetOfferFish starts the video or shows the
 * unavailable panel, and the reward arrives through the ads event subscribed while this component
 * is enabled.
 */
using UnityEngine;

public class RewardedFishUnlocked : MonoBehaviour
{

    int unLockValue;
    public static int rewardedValue;

    public GameObject exitScreen;
    public GameObject exitRewardOffer;
    public GameObject videoNotAvalible;
    int rodID;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo += UnlockFish;
    }

    void OnDisable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= UnlockFish;
    }

    
  
    public void SetRodsWatch(int value)
    {
        rewardedValue = value;
    }

    public void SetRodsIDToUnlock(int value)
    {
        rodID = value;
    }

    public void GetOfferFish()
    {
        if (AdsPlugin.Instance.rewardedAvailable())
        {
            AdsPlugin.Instance.showRewardedVideo();
        }
        else
        {
            videoNotAvalible.SetActive(true);
        }
    }



    
   
    public void UnlockFish()
    {
       
        if(rewardedValue == 1)
        {
            mItemSelector.instance.BuyRodFromVideo(rodID);
        }
        else
        {
            int returningID = -1;
            // Fish are stored in PlayerPrefs under the keys "1" to "15", where 0 means locked. If
            // all fifteen are already set, returningID stays -1 and is still passed to
            // UnlockedFish.
            for (int i = 1; i <= 15; i++)
            {
                unLockValue = PlayerPrefs.GetInt(i.ToString());

                if (unLockValue == 0)
                {
                    returningID = i;
                    Debug.Log("fish no:" + i.ToString() + "locked");
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.Save();

                    break;
                }
            }

            exitScreen.SetActive(false);
            exitRewardOffer.SetActive(true);
            videoNotAvalible.SetActive(false);
            mExitReward.instance.UnlockedFish(returningID);
            rewardedValue = 0;
        }
      
    }
   
}
