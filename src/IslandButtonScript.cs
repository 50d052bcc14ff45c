/*
 * Makes an island button clickable only when its island is unlocked, and switches on its animation
 * objects when it is also the island in selectedOceanIndex; it never switches them off.
 */
using UnityEngine.UI;
using UnityEngine;
public class IslandButtonScript : DataLoadSaveManager
{

    public int islandIndex;
    public GameObject[] animationGameObjects;
    private void OnEnable()
    {
        CheckAndSetButtonState();
    }

    public void CheckAndSetButtonState()
    {
        GetComponent<Button>().interactable = data.islands[islandIndex].isIslandUnlocked;
        if (data.islands[islandIndex].isIslandUnlocked && islandIndex == data.selectedOceanIndex)
        {
            for (int i = 0; i < animationGameObjects.Length; i++)
            {
                animationGameObjects[i].SetActive(true);
            }
        }
    }
}
