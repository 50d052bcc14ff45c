using UnityEngine;

public class ReelButton : MonoBehaviour
{
    TweenRotation tr;

    // Start is called before the first frame update
    void Start()
    {
        tr = GetComponentInChildren<TweenRotation>();
    }

    /// <summary>
    /// Releasing stops the child rotation tween; pressing restarts it.
    /// </summary>
    public void reelUp()
    {
        tr.enabled = false;
    }

    public void reelDown()
    {
        tr.enabled = true;
    }
}
