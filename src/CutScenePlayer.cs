/*
 * On start, activates the story cut scene if one is assigned, and otherwise the objective cut
 * scene, which must then be assigned.
 */
using UnityEngine;

public class CutScenePlayer : MonoBehaviour
{
    string StoryCutScenePref = "CSPref12";
    public GameObject StoryCutScene;
    public GameObject ObjectiveCutScene;

    void Start()
    {
        if (StoryCutScene != null)
        {
            StoryCutScene.SetActive(true);
        }
        else
        {
            ObjectiveCutScene.SetActive(true);
        }
    }
}
