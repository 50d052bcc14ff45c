namespace DRAVOLIN.Managers
{
    public enum LevelMissionType
    {
        Kill,
        Capture,
        Kill_Capture,
        CheckPointBased
    }

    /// <summary>
    /// Only TimeBased levels count down and show TimerTxt.
    /// </summary>
    public enum TimerType
    {
        None,
        TimeBased
    }

    public enum TrafficStatus { }

    public enum NavigatorStatus { }
}
