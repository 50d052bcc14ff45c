/*
 * Runs a chapter picker. Pressing a chapter expands it and its content while collapsing the
 * others, and pressing the same chapter again collapses everything. chapters and perChapterContent
 * are parallel arrays matched by index, and every entry needs TweenScale and TweenPosition
 * components. OnChapterSelected expands first, then calls CheckIfAlreadyOpened, which either
 * records the new chapter or undoes the expansion.
 */
using DG.Tweening;
using UnityEngine;

public class mChapterSelectionManager : MonoBehaviour
{
    public GameObject[] chapters, perChapterContent;
    /// <summary>
    /// Starts at 100 so the first press never matches a real index.
    /// </summary>
    public int currentlySelectedChap=100;
    public GameObject scrollbar;
    bool isAgainPress;
    void Start()
    {
           
    }
    /// <summary>
    /// Collapses only when chapNo matches the stored chapter and isAgainPress is false, then
    /// returns without updating currentlySelectedChap.
    /// </summary>
    public void CheckIfAlreadyOpened(int chapNo)
    {
        if(chapNo == currentlySelectedChap && !isAgainPress)
        {
          
            chapters[chapNo].GetComponent<TweenScale>().enabled = true;
            chapters[chapNo].GetComponent<TweenScale>().PlayReverse();
            chapters[chapNo].GetComponent<TweenPosition>().enabled = true;
            chapters[chapNo].GetComponent<TweenPosition>().PlayReverse();
            perChapterContent[chapNo].SetActive(false);
           
                perChapterContent[chapNo].GetComponent<TweenPosition>().enabled = true;
                perChapterContent[chapNo].GetComponent<TweenPosition>().PlayReverse();
           
            for (int k=0;k<chapters.Length;k++)
            {
                if(k!=chapNo)
                {
                    chapters[k].GetComponent<TweenScale>().enabled = true;
                    chapters[k].GetComponent<TweenScale>().PlayReverse();
                    chapters[k].GetComponent<TweenPosition>().enabled = true;
                    chapters[k].GetComponent<TweenPosition>().PlayReverse();
                    perChapterContent[k].SetActive(false);
                    
                        perChapterContent[k].GetComponent<TweenPosition>().enabled = true;
                        perChapterContent[k].GetComponent<TweenPosition>().PlayReverse();
                   
                }
            }
           
            
           
            return;
        }
        // Reached on any press that does not collapse, including a reopening press of the same
        // chapter.
        currentlySelectedChap = chapNo;
    }
    public void OnChapterSelected(int chapNo)
    {
        // Flips on a repeat press of the current chapter; another chapter counts as a first press.
        // Set before CheckIfAlreadyOpened, which reads it.
        isAgainPress = chapNo != currentlySelectedChap || !isAgainPress;
        chapters[chapNo].GetComponent<TweenScale>().enabled = true;
        chapters[chapNo].GetComponent<TweenScale>().PlayForward();
        chapters[chapNo].GetComponent<TweenPosition>().enabled = true;
        chapters[chapNo].GetComponent<TweenPosition>().PlayReverse();
        perChapterContent[chapNo].SetActive(true);
      
            perChapterContent[chapNo].GetComponent<TweenPosition>().enabled = true;
            perChapterContent[chapNo].GetComponent<TweenPosition>().PlayForward();
       
        // perChapterContent must be at least as long as chapters, since it is indexed by the same
        // k.
        for (int k = 0; k < chapters.Length; k++)
        {
            if (k != chapNo)
            {
                
                chapters[k].GetComponent<TweenScale>().enabled = true;
                chapters[k].GetComponent<TweenScale>().PlayReverse();
                chapters[k].GetComponent<TweenPosition>().enabled = true;
                chapters[k].GetComponent<TweenPosition>().PlayForward();
                perChapterContent[k].SetActive(false);
               
                    perChapterContent[k].GetComponent<TweenPosition>().enabled = true;
                    perChapterContent[k].GetComponent<TweenPosition>().PlayReverse();
              
            }
        }
        // Trace from the start: pressing 0 sets isAgainPress true, expands chapter 0 and stores 0.
        // Pressing 0 again sets it false, so this call collapses everything. A third press sets it
        // true and expands again.
        CheckIfAlreadyOpened(chapNo);
        if(chapNo==0)
        {
                 
                scrollbar.GetComponent<UnityEngine.UI.ScrollRect>().horizontalNormalizedPosition = 0;
        }
        else
        {
             
            scrollbar.GetComponent<UnityEngine.UI.ScrollRect>().horizontalNormalizedPosition = 0.7f;
        }
        // True only on a collapsing press of chapter 1, which overrides the 0.7 set above and
        // scrolls back to the start.
        if (chapNo == currentlySelectedChap && (!isAgainPress )&& chapNo==1)
        {

            scrollbar.GetComponent<UnityEngine.UI.ScrollRect>().horizontalNormalizedPosition = 0;
        }
    }

}
