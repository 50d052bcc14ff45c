/*
 * On Awake, moves the cut-scene camera to the target point for the current level, so TargetPoints
 * needs an entry for every level number; SetPosition copies any other transform's pose.
 */
using UnityEngine;
using DRAVOLIN.Managers;

public class PositonCutSceneCam : MonoBehaviour {
    public Transform[] TargetPoints;

    private void Awake()
    {
        int i = GameConstants.LEVELNO;
        transform.position = TargetPoints[i].position;
        transform.rotation = TargetPoints[i].rotation;
    }

    public void SetPosition(Transform t)
    {
        transform.position = t.position;
        transform.rotation = t.rotation;
    }
}
