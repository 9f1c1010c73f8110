// Stand-in for the Unity Analytics service (UnityEngine.Analytics): records each custom event and
// says it on standard error.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<string> events = new List<string>();

        public static void CustomEvent(string customEventName)
        {
            events.Add(customEventName);
            Debug.Log("Analytics: " + customEventName);
        }
    }
}
