/*
 * Wraps a Google Analytics component for the game. Init builds the tracker from the Resources
 * prefab "Analytics/GAv3", copies this object's settings into it, parents it here and starts a
 * session. LogScreen and LogEvent forward to that tracker, so they need Init to have run. Without
 * it, googleAnalytics is null and the resulting exception is caught and logged.
 */
using UnityEngine;

public class AnalyticsManager : Single<AnalyticsManager> {
    public GoogleAnalyticsV3 googleAnalytics;
	public string productName = "Glow Ping Pong";
	public string bundleIdentifier = "com.PrineVik.PingPong";
	public string androidTrackingCode = "UA-XXXXXXXX-X";
	public string bundleVersion = "1.0.1.7";

	public void Init () {
		googleAnalytics = GameObject.Instantiate (Resources.Load<GameObject> ("Analytics/GAv3")).GetComponent<GoogleAnalyticsV3> ();
		// The public bundleVersion value is replaced by the running app's version before it is
		// copied into the tracker.
		bundleVersion = Application.version;
		googleAnalytics.productName = productName;
		googleAnalytics.bundleIdentifier = bundleIdentifier;
		googleAnalytics.androidTrackingCode = androidTrackingCode;
		googleAnalytics.bundleVersion = bundleVersion;

		// Parenting to this object ties the tracker's lifetime to this manager.
		googleAnalytics.transform.SetParent (this.transform);
		googleAnalytics.StartSession ();
	}

	public void LogScreen(string title)
	{
		try
		{
			googleAnalytics.LogScreen (title);

            Debug.Log("<color=yellow>--- GoogleAnalytics : LogScreen " + title + "</color>");
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
    }

    public void LogEvent(string _Category, string _Action, string _Label, long value)
	{
		try
		{
			// Errors thrown here, such as a call before Init, are caught below, so the yellow
			// confirmation line only prints on success.
			googleAnalytics.LogEvent(_Category,_Action,_Label,value);

            Debug.Log("<color=yellow>--- GoogleAnalytics : "+_Category+" -- "+_Action+" -- "+_Label+" -- "+value+"</color>");
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
    }
}
