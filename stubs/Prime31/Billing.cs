// Stand-in for Prime31's Google Play billing (IAP, GoogleIAB, GoogleIABManager, GooglePurchase, IAPProduct):
// it answers unpaid. Billing is reported not supported, every purchase fails, nothing is owned and no
// product data comes back, unless a test sets IAP.TestBillingSucceeds.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId { get; set; }
		public string title { get; set; }
		public string price { get; set; }

		public override string ToString()
		{
			return "IAPProduct " + productId + " '" + title + "' " + price;
		}
	}

	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased,
			Canceled,
			Refunded
		}

		public string productId { get; set; }
		public GooglePurchaseState purchaseState { get; set; }

		public override string ToString()
		{
			return "GooglePurchase " + productId + " " + purchaseState;
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;

		internal static void RaiseBillingAnswer()
		{
			if (IAP.TestBillingSucceeds)
			{
				if (billingSupportedEvent != null)
					billingSupportedEvent();
			}
			else if (billingNotSupportedEvent != null)
			{
				billingNotSupportedEvent(IAP.UnpaidError);
			}
		}
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey, string options)
		{
			Debug.Log("GoogleIAB.init (billing stand-in, " + (IAP.TestBillingSucceeds ? "test billing on" : "unpaid") + ")");
			GoogleIABManager.RaiseBillingAnswer();
		}
	}

	public static class IAP
	{
		public const string UnpaidError = "Billing is not available";

		/// <summary>Test-only switch: while true, purchases succeed and billing is reported supported.</summary>
		public static bool TestBillingSucceeds;

		/// <summary>Test-only product data, answered by requestProductData while TestBillingSucceeds is true.</summary>
		public static List<IAPProduct> TestProducts = new List<IAPProduct>();

		/// <summary>What the store says is owned: empty unless a test's successful purchase added to it.</summary>
		public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			Debug.Log("IAP.requestProductData: " + (androidSkus == null ? 0 : androidSkus.Length) + " skus (billing stand-in)");
			if (completionHandler != null)
				completionHandler(TestBillingSucceeds ? new List<IAPProduct>(TestProducts) : null);
		}

		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			Purchase(productId, false, completionHandler);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			Purchase(productId, true, completionHandler);
		}

		static void Purchase(string productId, bool keep, Action<bool, string> completionHandler)
		{
			Debug.Log("IAP purchase " + productId + ": " + (TestBillingSucceeds ? "succeeded (test switch)" : "failed, " + UnpaidError));
			if (TestBillingSucceeds && keep)
				androidPurchasedItems.Add(new GooglePurchase { productId = productId, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
			if (completionHandler != null)
				completionHandler(TestBillingSucceeds, TestBillingSucceeds ? string.Empty : UnpaidError);
		}
	}
}
