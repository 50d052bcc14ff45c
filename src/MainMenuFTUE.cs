/*
 * Runs a first-time tutorial overlay: once StartTutorial sets the static isFTUE flag,
 * MoveAndAssignValues starts a coroutine that, after 0.8 seconds, dresses the tutorial image as
 * the indexed button, shows the matching help string and animates the image onto it. Without the
 * flag each call returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenuFTUE : MonoBehaviour
{
    public GameObject tutorialPanel;

    public Transform tutorialImage;

    public Text tutorialText;

    public static bool isFTUE;

    public List<Button> toMoveTransforms = new List<Button>();

    public List<string> helpStrings = new List<string>();

    private WaitForSeconds wait;

    private Sequence sequence;

    private void Start()
    {
        wait = new WaitForSeconds(0.8f);
    }

    public void MoveAndAssignValues(int index)
    {
        if (!isFTUE)
        {
            return;
        }
        StartCoroutine(MoveImageCoroutine(index));
    }

    IEnumerator MoveImageCoroutine(int index)
    {
        yield return wait;
        tutorialPanel.SetActive(true);
        tutorialImage.GetComponent<RectTransform>().sizeDelta = toMoveTransforms[index].GetComponent<RectTransform>().sizeDelta;
        tutorialImage.GetComponent<Image>().sprite = toMoveTransforms[index].GetComponent<Image>().sprite;
        // The image's click event is set from the target button's, then given a listener that
        // closes the panel.
        tutorialImage.GetComponent<Button>().onClick = toMoveTransforms[index].onClick;
        tutorialImage.GetComponent<Button>().onClick.AddListener(() =>
        {
            tutorialPanel.SetActive(false);
            OnTurorialButtonClick();
        });
        // index must be valid for both toMoveTransforms and helpStrings.
        tutorialText.text = helpStrings[index];
        // The previous step's pulse is stopped, so it does not fight this step's move and scale.
        sequence?.Kill();
        sequence = DOTween.Sequence();

        sequence.Append(tutorialImage.DOMove(toMoveTransforms[index].transform.position, 0.3f))
                   .AppendCallback(ShowTutorialText)
                   .Append(tutorialImage.DOScale(new Vector3(1, 1, 0), 0.3f))
                   .Append(tutorialImage.DOScale(new Vector3(1.2f, 1.2f, 0), 1.2f).SetLoops(10000, LoopType.Yoyo).SetEase(Ease.Linear));
    }

    void ShowTutorialText()
    {
    }

    void OnTurorialButtonClick()
    {
    }

    public void StartTutorial()
    {
        isFTUE = true;
    }
}
