/// <summary>
/// The game's analytics calls, handed to the analytics service.
/// </summary>
public static class MOStatistic
{
    public static void CustomEvent(string eventName)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(eventName);
    }
}
