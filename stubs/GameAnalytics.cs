// Stand-in for the GameAnalytics SDK, an analytics service: events are only logged.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start
    }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
        {
            Debug.Log("Progression " + status + " " + progression01 + " " + progression02 + " " + progression03 + " " + score);
        }
    }
}
