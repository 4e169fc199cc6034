/*
 * Event data that carries a text message about a failed ad load.
 */
using System;
using UnityEngine;



namespace AppodealAds.Unity.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{


		public string Message { get; set; }
	}
}
