/// <summary>
/// One TimeDelay entry, keyed by reference, so adding it again restarts its countdown.
/// </summary>
public class TimeDelayInfo
{
    public System.Action action;
    public float duration;
}
