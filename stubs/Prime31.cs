// Stand-in for the Prime31 Google Play billing plug-in (GoogleIAB, GoogleIABManager): a plain
// stand-in for running outside the phone. It answers unpaid: a query finds no purchases and a
// purchase is refused. Nothing here switches to paid; a test may raise the events itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public override string ToString() { return "GooglePurchase " + productId; }
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public override string ToString() { return "GoogleSkuInfo " + productId; }
	}

	public static class GoogleIABManager
	{
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey)
		{
		}

		public static void queryInventory(string[] skus)
		{
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
				infos.Add(new GoogleSkuInfo { productId = sku });
			if (GoogleIABManager.queryInventorySucceededEvent != null)
				GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(), infos);
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			Debug.Log("Billing: purchase of " + sku + " refused (unpaid)");
			if (GoogleIABManager.purchaseFailedEvent != null)
				GoogleIABManager.purchaseFailedEvent("purchase refused (unpaid)", 1);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string)
			{
				Debug.Log("" + obj);
				return;
			}
			List<string> items = new List<string>();
			foreach (object o in list)
				items.Add("" + o);
			Debug.Log("[" + string.Join(", ", items) + "]");
		}
	}
}
