// Stand-in for the Chartboost ad plug-in: ads are not rebuilt; the call is only printed to the console.
namespace Chartboost {
	public class CBBinding {
		public static void showInterstitial (string location) {
			UnityEngine.Debug.Log ("CBBinding.showInterstitial(" + location + ")");
		}
	}
}
