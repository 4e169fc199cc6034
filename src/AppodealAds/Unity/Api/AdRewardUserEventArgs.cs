/*
 * Event data that carries a reward amount as an integer.
 */
using System;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
	public class AdRewardUserEventArgs : EventArgs
	{


		public int Amount { get; set; }
	}
}
