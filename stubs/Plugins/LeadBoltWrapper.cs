// Stand-in for the LeadBolt ad plug-in: ads are not rebuilt; each call is only printed to the console.
using UnityEngine;

public class LeadBoltWrapper {
	public static void LoadAlert () {
		Debug.Log ("LeadBoltWrapper.LoadAlert()");
	}

	public static void LoadInterstitial () {
		Debug.Log ("LeadBoltWrapper.LoadInterstitial()");
	}
}
