/*
 * Walks the player through the store once. After the first-time flow has started, it blocks
 * horizontal scrolling and shows two blockers in turn, each waiting for its button handler to set
 * a flag. It then records StoreTut so the tutorial does not run again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mShopTutorial : MonoBehaviour
{

    public GameObject storeButtonBlocker;
    public GameObject rodButtonBlocker;
    public GameObject scrollBar;

    private bool isStoreButtonPress;
    private bool isRodBuyButtonPress;
    // Start is called before the first frame update
    void Start()
    {
        
    }

   public void StartStoreTutorial()
    {
        if(PlayerPrefs.GetInt("FTUEStart", 0) == 1 && PlayerPrefs.GetInt("StoreTut", 0) != 1)
        {
            StartCoroutine("StartShopTutorial");
        }        
    }

    public void StoreButtonPress()
    {
        isStoreButtonPress = true;
    }

    public void BuyRodButtonPress()
    {
        isRodBuyButtonPress = true;
    }

    IEnumerator StartShopTutorial()
    {
        scrollBar.GetComponent<ScrollRect>().horizontal = false;
        storeButtonBlocker.SetActive(true);
       
        // The flags are never cleared, so a press made before this point lets the wait pass at
        // once.
        yield return new WaitUntil(()  => isStoreButtonPress);

        storeButtonBlocker.SetActive(false);
        rodButtonBlocker.SetActive(true);

        yield return new WaitUntil(() => isRodBuyButtonPress);

        rodButtonBlocker.SetActive(false);

        PlayerPrefs.SetInt("StoreTut", 1);
        PlayerPrefs.Save();
        scrollBar.GetComponent<ScrollRect>().horizontal = true;
    }
}
