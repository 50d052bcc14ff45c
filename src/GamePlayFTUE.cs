using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static DataLoadSaveManager;

/// <summary>
/// First-time tutorial that copies a target button's look and click handlers onto a highlight
/// image.
/// </summary>
public class GamePlayFTUE : MonoBehaviour
{
    public static bool isGamePlayFTUE;
    public GameObject tutorialPanel;
    public Transform tutorialImage;
    public List<Button> toMoveTransforms = new List<Button>();
    public List<string> helpStrings = new List<string>();
    public Text tutorialText;

    WaitForSeconds wait;
    Sequence sequence;

    private void Start()
    {
        // A missing key reads as 0, so the tutorial runs until GamePlayFtueCompleted is set to a
        // nonzero value.
        isGamePlayFTUE = PlayerPrefs.GetInt("GamePlayFtueCompleted") == 0;
        // Cached so each tutorial step waits the same 0.8 seconds without allocating.
        wait = new WaitForSeconds(0.8f);
    }

    public void MoveAndAssignValues(int index)
    {
        if(isGamePlayFTUE)
            StartCoroutine(MoveImageCoroutine(index));
    }

    IEnumerator MoveImageCoroutine(int index)
    {
        yield return wait;
        tutorialPanel.SetActive(true);
        tutorialImage.GetComponent<RectTransform>().sizeDelta = toMoveTransforms[index].GetComponent<RectTransform>().sizeDelta;
        tutorialImage.GetComponent<Image>().sprite = toMoveTransforms[index].GetComponent<Image>().sprite;
        // Assigns the button's event object itself, so the listener added below also fires when
        // the original button is clicked.
        tutorialImage.GetComponent<Button>().onClick = toMoveTransforms[index].onClick;
        tutorialImage.GetComponent<Button>().onClick.AddListener(() => {
            tutorialPanel.SetActive(false);
            OnTurorialButtonClick();
        });
        tutorialText.text = helpStrings[index];
        // Moves the image, shows the text, then pulses it. 10000 yoyo loops of 1.2 seconds keep it
        // pulsing for about 3.3 hours, unless the next step stops it first.
        sequence?.Kill();
        sequence = DOTween.Sequence().Append(tutorialImage.DOMove(toMoveTransforms[index].transform.position, 0.3f)).AppendCallback(ShowTutorialText).Append(tutorialImage.DOScale(new Vector3(1, 1, 0), 0.3f)).Append(tutorialImage.DOScale(new Vector3(1.2f, 1.2f, 0), 1.2f).SetLoops(10000, LoopType.Yoyo).SetEase(Ease.Linear));
    }

    void ShowTutorialText()
    {
    }

    void OnTurorialButtonClick()
    {
       
    }
}
