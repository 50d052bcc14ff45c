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

    public enum TrafficStatus
    {
        None,
        Low,
        High
    }

    public enum NavigatorStatus
    {
        Off,
        On
    }
}
