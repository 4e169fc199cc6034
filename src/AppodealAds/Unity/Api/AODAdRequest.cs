/*
 * Holds constant values for the AppodealAds Unity API.
 */
using UnityEngine;



namespace AppodealAds.Unity.Api
{
	public class AODAdRequest
	{
		public const string Version = "0.0.1";

		public const string TestDeviceSimulator = "SIMULATOR";

	
	}
}
