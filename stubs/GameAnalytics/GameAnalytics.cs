// Stand-in for the GameAnalytics SDK (analytics service): design events are kept in a list in
// the order they were sent and logged, instead of being sent to a server.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>Every design event sent since the last Reset, oldest first.</summary>
        public static readonly List<string> Events = new List<string>();

        /// <summary>Nothing to set up here; the scripts call it before sending events.</summary>
        public static void Initialize()
        {
        }

        public static void NewDesignEvent(string eventName)
        {
            Events.Add(eventName);
            UnityEngine.Debug.Log("GameAnalytics design event: " + eventName);
        }

        /// <summary>Clears the recorded events.</summary>
        public static void Reset()
        {
            Events.Clear();
        }
    }
}
