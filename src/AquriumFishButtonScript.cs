/*
 * Runs one fish's entry in the aquarium list: it shows the fish, grows it in real time and opens
 * the manager's details dialog when clicked. SetAquariumFishData binds the entry to a tank and
 * in-tank index, adds the growth earned since the fish's saved time stamp, and can mark the fish
 * grown. Update then advances growth each frame, maps growth seconds to length and length to
 * price, and writes both into the shared static data. SaveData stamps the time and saves, every
 * five real seconds and on disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AquriumFishButtonScript : DataLoadSaveManager
{
    public Image fishImage;
    public Slider remaingTimeToGrowthSlider, fishRankingSlider;
    public Text fishBaseSelleingPriceText, fishMaxGrowthSellingPriceText, fishNameText, fishLengthText;

    bool isInitialized = false;
    /// <summary>
    /// Growth seconds reached so far, kept between zero and the tank's growth time by its property.
    /// </summary>
    [SerializeField] float fishCurrentGrowthTime;
    /// <summary>
    /// Set by SetAquariumFishData and shifted by the manager when an earlier fish in the same tank
    /// is sold.
    /// </summary>
    public int fishIndex, tankIndex;
    System.DateTime previousTime, currentTime;
    System.TimeSpan timeDelta;
    WaitForSecondsRealtime wait;
    [SerializeField] float fishSellGoldCoins, fishLength;

    /// <summary>
    /// These setters clamp to ranges read from the fish at tankIndex and fishIndex, so those
    /// indices must be valid before any set.
    /// </summary>
    public float FishSellGoldCoins
    {
        get => fishSellGoldCoins;
        set => fishSellGoldCoins = Mathf.Clamp(value, data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.fishMinimumSellCost, data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.fishMaximumSellCost);
    }


    public void FishButtonFun()
    {
        AquariumManager.instance.OpenFishDialog(tankIndex, fishIndex);
    }
    public float FishLength
    {
        get => fishLength;
        set => fishLength = Mathf.Clamp(value, data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.minFishLength, data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.maxFishLength);
    }
    public float FishCurrentGrowthTime
    {
        get => fishCurrentGrowthTime;
        set => fishCurrentGrowthTime = Mathf.Clamp(value, 0, data.fishTankData[tankIndex].tankData.fishGrowthTime);
    }
    IEnumerator SaveLoadDataCoroutine()
    {
        // WaitForSecondsRealtime counts unscaled time, so saves keep their five-second pace when
        // timeScale changes.
        wait = new WaitForSecondsRealtime(5);
        while (true)
        {
            yield return wait;
            SaveData();
        }
    }
    /// <summary>
    /// Maps a from a0..a1 onto b0..b1 linearly, which needs a1 to differ from a0; for example, a =
    /// 150 on 0..600 mapped to 1..3 gives 1 + 2 × 0.25 = 1.5.
    /// </summary>
    public float MapValue(float a0, float a1, float b0, float b1, float a)
    {
        return b0 + (b1 - b0) * ((a - a0) / (a1 - a0));
    }
    private void OnEnable()
    {
        // The first enable comes from Instantiate, before the creator binds the indices, so setup
        // waits for SetAquariumFishData; later enables refresh from the stored indices.
        if (isInitialized)
        {
            SetAquariumFishData(tankIndex, fishIndex);
        }
        // A save loop is started on each enable.
        StartCoroutine(SaveLoadDataCoroutine());
    }
    public void SetAquariumFishData(int tankIndex, int fishIndex)
    {
        isInitialized = true;
        this.fishIndex = fishIndex;
        this.tankIndex = tankIndex;

        // Without a stored stamp, the time away is zero.
        if (data.fishTankData[tankIndex].fishInTank[fishIndex].jsonDate == "")
        {
            previousTime = System.DateTime.UtcNow;
        }
        else
        {

            previousTime = JsonUtility.FromJson<JsonDateTime>(data.fishTankData[tankIndex].fishInTank[fishIndex].jsonDate);
        }

        // The stamp reads back as UTC, so the time away is measured in UTC too.
        currentTime = System.DateTime.UtcNow;
        timeDelta = currentTime - previousTime;

        // remaingTimeToFullGrowth holds the growth seconds already reached, so the time away adds
        // to it; for example, 100 stored plus 200 away gives 300, capped at the growth time.
        FishCurrentGrowthTime = (float)timeDelta.TotalSeconds + data.fishTankData[tankIndex].fishInTank[fishIndex].remaingTimeToFullGrowth;
        FishSellGoldCoins = data.fishTankData[tankIndex].fishInTank[fishIndex].fishSellingGoldCoins;

        fishBaseSelleingPriceText.text = data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.fishMinimumSellCost.ToString();
        fishMaxGrowthSellingPriceText.text = ((int)FishSellGoldCoins).ToString();

        // Only the time away is checked here; growth carried from before is marked complete by
        // SaveData once the total reaches the limit.
        if (timeDelta.TotalSeconds >= data.fishTankData[tankIndex].tankData.fishGrowthTime)
        {
            data.fishTankData[tankIndex].fishInTank[fishIndex].isFishFullyGrown = true;
            // Fully grown while away, so it is shown, saved and sold at its maximum.
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishLength = data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.maxFishLength;
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishSellingGoldCoins = data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.fishMaximumSellCost;
            SaveLoad();
        }
        fishImage.sprite = data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.fishSpriteAqurium;
        fishNameText.text = data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.fishName;
        remaingTimeToGrowthSlider.maxValue = data.fishTankData[tankIndex].tankData.fishGrowthTime;
        remaingTimeToGrowthSlider.value = fishCurrentGrowthTime;
        fishRankingSlider.value = (int)data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.rareity;
        fishLengthText.text = "" + data.fishTankData[tankIndex].fishInTank[fishIndex].fishLength.ToString("F2") + " ft.";

        // Re-enabling calls this again, so the listener of an earlier call is removed first and a
        // click opens the dialog once.
        GetComponent<Button>().onClick.RemoveListener(FishButtonFun);
        GetComponent<Button>().onClick.AddListener(FishButtonFun);
        Debug.Log(data.fishTankData[tankIndex].fishInTank[fishIndex].isFishFullyGrown);

        

    }

    private void Update()
    {
        fishLengthText.text = "" + data.fishTankData[tankIndex].fishInTank[fishIndex].fishLength.ToString("F2") + " ft.";
        fishMaxGrowthSellingPriceText.text = ((int)FishSellGoldCoins).ToString();
        if (!data.fishTankData[tankIndex].fishInTank[fishIndex].isFishFullyGrown)
        {
            // The slider shows the value from before this frame's step.
            remaingTimeToGrowthSlider.value = FishCurrentGrowthTime;
            FishCurrentGrowthTime += Time.deltaTime;
            // The price follows the length from the previous frame, because fishLength is updated
            // after it; for example, length 1.5 on 1..3 with costs 10..50 gives 20.
            FishSellGoldCoins = MapValue(data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.minFishLength,
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.maxFishLength,
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.fishMinimumSellCost,
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.fishMaximumSellCost,
            FishLength);
            // Growth seconds are already clamped to 0..fishGrowthTime, so the mapped length stays
            // within the type's min and max without the FishLength clamp.
            fishLength = MapValue(0, data.fishTankData[tankIndex].tankData.fishGrowthTime,
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.minFishLength,
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishTankScriptables.maxFishLength,
            FishCurrentGrowthTime);
            // Written to the shared data so the manager's details panel and later saves see the
            // current values.
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishLength = fishLength;
            data.fishTankData[tankIndex].fishInTank[fishIndex].fishSellingGoldCoins = FishSellGoldCoins;
            data.fishTankData[tankIndex].fishInTank[fishIndex].remaingTimeToFullGrowth = FishCurrentGrowthTime;
        }
        else
        {
            // A grown fish keeps the price in the shared data, which growing at once also sets.
            FishSellGoldCoins = data.fishTankData[tankIndex].fishInTank[fishIndex].fishSellingGoldCoins;
        }
    }
    void SaveData()
    {
        // This stamp is what the next SetAquariumFishData measures the time away from.
        data.fishTankData[tankIndex].fishInTank[fishIndex].jsonDate = JsonUtility.ToJson((JsonDateTime)System.DateTime.Now);
        data.fishTankData[tankIndex].fishInTank[fishIndex].remaingTimeToFullGrowth = FishCurrentGrowthTime;
        // Reaching the growth time marks the fish grown, and Update then stops advancing it.
        if (FishCurrentGrowthTime >= data.fishTankData[tankIndex].tankData.fishGrowthTime)
        {
            data.fishTankData[tankIndex].fishInTank[fishIndex].isFishFullyGrown = true;
        }
        data.fishTankData[tankIndex].fishInTank[fishIndex].fishSellingGoldCoins = FishSellGoldCoins;
        SaveLoad();
    }
    private void OnDisable()
    {
        SaveData();
    }
    /// <summary>
    /// Formats seconds as two-digit minutes and seconds after its label; for example, 125 gives "02
    /// : 05".
    /// </summary>
    string TimeCalculations(float levelTime)
    {
        System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(levelTime);
        return "Time For 1 Energy Point " + string.Format("{0:d2} : {1:D2} ", timeSpan.Minutes, timeSpan.Seconds);
    }
}
