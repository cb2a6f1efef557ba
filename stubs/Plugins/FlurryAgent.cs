// Stand-in for the Flurry analytics plug-in: analytics are not rebuilt; each call is only printed
// to the console.
using UnityEngine;

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent ();

	public void logEvent (string eventName) {
		Debug.Log ("FlurryAgent.logEvent(" + eventName + ")");
	}

	public void onEndSession () {
		Debug.Log ("FlurryAgent.onEndSession()");
	}
}
