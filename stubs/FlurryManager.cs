// Stand-in for the analytics service: writes each event to the log.
using UnityEngine;

/// <summary>Analytics events.</summary>
public static class FlurryManager
{
    public static void LogEvent(string name) => Debug.Log("Event: " + name);
}
