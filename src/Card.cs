/*
 * Marks a collection card as obtained when the PlayerPrefs key named by its Model number holds 1.
 * It then shows the card's second image and counts the card once toward the parent panel's
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class card : MonoBehaviour
{
    public int Model;
    panel parentPanel;
    bool done;

    Image[] fish = new Image[3];

    void Start()
    {
        parentPanel = GetComponentInParent<panel>();
        Exec();
    }

    private void OnEnable()
    {
        parentPanel = GetComponentInParent<panel>();
        fish = GetComponentsInChildren<Image>(true);
        // Index 1 is the second Image found, counting the card's own Image, so the card needs at
        // least two Images.
        fish[1].enabled = false;
        Exec();
    }

    void Exec()
    {
        if (PlayerPrefs.GetInt(Model.ToString(), 0) == 1)
        {
            fish[1].enabled = true;
            // Start and OnEnable both call Exec, so done keeps the card from being counted twice.
            if(!done)
            { 
                parentPanel.incProgress(); 
                done = true; 
            }
        }            
    }
}
