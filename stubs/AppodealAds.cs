// Stand-in for the Appodeal ad service: a plain stand-in for running outside the phone.
// It shows no ad; it prints the interstitial the phone would show.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public static void showInterstitial(string placement)
		{
			Debug.Log("Ad: interstitial shown (" + placement + ")");
		}
	}
}
