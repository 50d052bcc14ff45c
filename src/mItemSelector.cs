/*
 * Builds the rod shop as a singleton that lists owned rods in a scroll view and hides the lock
 * images and buy buttons of owned rods. Ownership is kept in boughtRods.rodsBoughtID, where slot i
 * holding the value i marks rod i as owned. Each purchase path writes that value and then rebuilds
 * the list. mItemButton entries call back into SeletedRod to save the chosen rod.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.Managers;

[System.Serializable]
public class RodsCollection
{
    public Sprite rodImage;
    public string name;
    public string classNo;
    public string tension;
    public float tensionValue;
    public int purchasedID;
   
}


public class mItemSelector : MonoBehaviour {
    public static mItemSelector instance;
    public GameObject verticleScrollList;
    public GameObject itemUIPrefab;
    public RodsCollection[] rodItems;
    public PurchasedItems boughtRods;
    
    public GameObject notEnoughCoins;
    public GameObject[] lockImages;
    public GameObject[] buyAndWatchButtons;

    private int coins;
    private int costOfRod; 

    /// <summary>
    /// A second instance destroys its own GameObject, so the first one stays as instance.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("DataLoaded", 0) == 0)
        {
            PlayerPrefs.SetInt("DataLoaded", 1);
            PlayerPrefs.Save();
        }

        AddItemsInScrollView();
        RefreshLockedRods();
    }

    public void ClearScrollView()
    {
        if(verticleScrollList.transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed and this
            // index loop reaches every child.
            for(int i = 0; i < verticleScrollList.transform.childCount;i++)
            {
                Destroy(verticleScrollList.transform.GetChild(i).gameObject);
            }
        }
    }

    public void AddItemsInScrollView()
    {
        ClearScrollView();
        RefreshLockedRods();

        for(int i=0; i < rodItems.Length; i++)
        {

            // A row appears only when the rod's purchasedID matches its stored slot. For example,
            // after rod 3 is bought, rodsBoughtID[3] is 3, so a rodItems[3] whose purchasedID is 3
            // is listed with that ID.
            if(rodItems[i].purchasedID == boughtRods.rodsBoughtID[i])
            {
                GameObject itemLot = Instantiate(itemUIPrefab,verticleScrollList.transform);
                itemLot.GetComponent<mItemButton>().SetID(rodItems[i].purchasedID);
                itemLot.GetComponent<mItemButton>().RodImage.sprite = rodItems[i].rodImage;
                itemLot.GetComponent<mItemButton>().rodName.text = rodItems[i].name;
                itemLot.GetComponent<mItemButton>().rodTension.text = rodItems[i].tension;
                itemLot.GetComponent<mItemButton>().classLevel.text = rodItems[i].classNo;
            }
        }
    }


    public void BuyRodFromVideo(int id)
    {
        boughtRods.rodsBoughtID[id] = id;
        AddItemsInScrollView();
    }
    public void GetRodFree(int id)
    {
        boughtRods.rodsBoughtID[id] = id;
        AddItemsInScrollView();
    }

    public void SetRodCoinsValue(int cost)
    {
        costOfRod = cost;
    }

    public void BuyFromIAPBundle(string id)
    {
        IAPPlugin.instance.BuyProductID(id);
    }

    /// <summary>
    /// Uses the price last passed to SetRodCoinsValue. With 500 money and a cost of 300, money
    /// becomes 200 and slot id is marked owned. A shortfall only shows the notEnoughCoins panel.
    /// </summary>
    public void BuyRodFromCoinsAtID(int id)
    {
        coins = PlayerPrefs.GetInt("money");

        if(coins >= costOfRod)
        {
            PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money") - costOfRod);
            PlayerPrefs.Save();
            boughtRods.rodsBoughtID[id] = id;
        }
        else
        {
            notEnoughCoins.SetActive(true);
        }

        AddItemsInScrollView();
    }

    public void BuyBundlePack()
    {
        
        boughtRods.rodsBoughtID[11] = 11;
        boughtRods.rodsBoughtID[12] = 12;
        boughtRods.rodsBoughtID[13] = 13;
        boughtRods.rodsBoughtID[14] = 14;
        boughtRods.rodsBoughtID[15] = 15;
        boughtRods.rodsBoughtID[16] = 16;

        AddItemsInScrollView();
    }

    public void SeletedRod(int _id)
    {
        PlayerPrefs.SetInt(GameConstants.ID_OF_SelectedRod, _id);
        PlayerPrefs.Save();
        Debug.Log("Rod Selected = " + _id.ToString());
    }


    public void RefreshLockedRods()
    {
        for(int i = 0; i< lockImages.Length;i++)
        {
            // This only hides locks and buttons; nothing here shows them again for a rod that is
            // not owned.
            if(i == boughtRods.rodsBoughtID[i])
            {
                lockImages[i].SetActive(false);
                buyAndWatchButtons[i].SetActive(false);
            }
        }
    }
}
