// Stand-in for the analytics service (not rebuilt here): logs each event it is given.
using UnityEngine;

public static class CustomAnalytics
{
    public static void logDesignEvent(string eventName) => Debug.Log("Analytics: " + eventName);
    public static void logLevelStarted(string mode, string level) => Debug.Log("Analytics: level started " + mode + ", " + level);
    public static void logLevelCompleted(string mode, string level) => Debug.Log("Analytics: level completed " + mode + ", " + level);
    public static void logLevelFailed(string mode, string level) => Debug.Log("Analytics: level failed " + mode + ", " + level);
}
