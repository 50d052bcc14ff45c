/*
 * Gates the angler's power button behind a slider cooldown: Start shows the selected angler's
 * sprite and runs the refill, and each click runs it again, keeping the button disabled until the
 * slider drains from 5 to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnglerButtonController : MonoBehaviour
{
    public Slider refillImage;

    private Button button;

    private Image anglerImage;

    private WaitForSeconds wait;

    private void Start()
    {
        button = GetComponent<Button>();
        anglerImage = GetComponent<Image>();
        anglerImage.sprite = DataLoadSaveManager.data.anglerData[DataLoadSaveManager.data.selectedAnglerIndex].anglerData.anglersSprite;
        StartCoroutine(RefillAnglerPower());
    }

    public void OnAnglerButtonClick()
    {
        StartCoroutine(RefillAnglerPower());
    }

    IEnumerator RefillAnglerPower()
    {
        button.interactable = false;
        refillImage.value = 5;
        refillImage.gameObject.SetActive(true);
        // The wait length is fixed to this frame's deltaTime, while each pass of the loop
        // subtracts the current frame's deltaTime.
        wait = new WaitForSeconds(Time.deltaTime);
        while (refillImage.value > 0)
        {
            yield return wait;
            refillImage.value -= Time.deltaTime;
        }
        if (refillImage.value <= 0)
        {
            refillImage.gameObject.SetActive(false);
            button.interactable = true;
        }
    }
}
