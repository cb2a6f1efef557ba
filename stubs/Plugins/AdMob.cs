// Stand-in for the AdMob ad plug-in: ads are not rebuilt; the call is only printed to the console.
using UnityEngine;

public class AdMob {
	public static void showInterstitial () {
		Debug.Log ("AdMob.showInterstitial()");
	}
}
