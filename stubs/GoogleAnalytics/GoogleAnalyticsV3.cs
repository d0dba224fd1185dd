// Stand-in for the Google Analytics plug-in's GoogleAnalyticsV3: no network; each hit is printed.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public string productName;
    public string bundleIdentifier;
    public string androidTrackingCode;
    public string bundleVersion;

    public void StartSession()
    {
        Debug.Log("[analytics] session " + productName + " " + bundleVersion + " " + androidTrackingCode);
    }

    public void LogScreen(string title) { Debug.Log("[analytics] screen " + title); }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("[analytics] event " + category + " / " + action + " / " + label + " / " + value);
    }
}
