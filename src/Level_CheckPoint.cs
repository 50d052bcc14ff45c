/*
 * Counts kills and arrests inside a checkpoint and marks it Completed once the condition chosen by
 * CompleteOn is met, or, for CheckPointCompleted, when a collider whose tag contains "Player"
 * enters its trigger. Completion happens only once because of the Status guard. After
 * WaitBeforeCompletion seconds it sends an OnCheckPointComplete message up the parent chain and
 * fires the matching UnityEvent. Enabling and disabling the component fire the START and END
 * events.
 */
using UnityEngine;
using UnityEngine.Events;

public enum CheckPointStatus
{
    Active,
    Completed
}

public enum Reason
{
    Kill,
    Capture,
    Kill_Capture,
    CheckPointCompleted
}

public class Level_CheckPoint : MonoBehaviour
{
    public CheckPointStatus Status;
    public Reason CompleteOn;
    public int ArrestToComplete;
    public int KillsToComplete;
    public int WaitBeforeCompletion;

    [Space (10)]
    public UnityEvent OnCheckPointComplete;
    public UnityEvent OnCheckPointSTART, OnCheckPointEND;

    /// <summary>
    /// Only ever incremented. They keep rising after completion, but the Status guard stops any
    /// repeat.
    /// </summary>
    int kills, arrests;
    private void OnEnable()
    {
        if (OnCheckPointSTART != null) OnCheckPointSTART.Invoke();
    }

    private void OnDisable()
    {
        if (OnCheckPointEND != null) OnCheckPointEND.Invoke();
    }

    public void CheckPointComplete()
    {
        // Repeated triggers, kills or arrests after completion end here, so the delayed message is
        // scheduled once.
        if (Status == CheckPointStatus.Completed) return;

        Status = CheckPointStatus.Completed;

        // Invoke takes the method by name. The int delay is in whole seconds.
        Invoke("SendCompleteMSG", WaitBeforeCompletion);
    }

    void SendCompleteMSG()
    {
        // DontRequireReceiver lets the message pass even if no parent handles it.
        gameObject.SendMessageUpwards("OnCheckPointComplete", SendMessageOptions.DontRequireReceiver);
        if (OnCheckPointComplete != null) OnCheckPointComplete.Invoke();
    }

    public void KillInCheckPoint()
    {
        kills++;

        if (CompleteOn == Reason.Kill)
        {
            // With KillsToComplete 3, the third kill completes the checkpoint.
            if (kills >= KillsToComplete) CheckPointComplete();
        }
        else if (CompleteOn == Reason.Kill_Capture)
        {
            // Kill_Capture needs both counts. It is rechecked from whichever counter changed last,
            // so the order of kills and arrests does not matter.
            if (kills >= KillsToComplete && arrests >= ArrestToComplete) CheckPointComplete();
        }
    }

    public void ArrestInCheckPoint()
    {
        arrests++;

        if (CompleteOn == Reason.Capture)
        {
            if (arrests >= ArrestToComplete) CheckPointComplete();
        }
        else if (CompleteOn == Reason.Kill_Capture)
        {
            if (kills >= KillsToComplete && arrests >= ArrestToComplete) CheckPointComplete();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (CompleteOn != Reason.CheckPointCompleted) return;

        // Contains matches any tag that includes "Player", not only the exact tag.
        if (other.tag.Contains("Player")) CheckPointComplete();
    }
}
