// Stand-in for the Unity Analytics service (UnityEngine.Analytics): says each custom event on
// standard error.
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Debug.Log("Analytics: " + customEventName);
        }
    }
}
