// Stand-in for the Prime31 Google Play billing plug-in: there is no store, so every ask answers unpaid.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string title;
		public string price;
	}

	public class GooglePurchase
	{
		public string originalJson;

		public override string ToString()
		{
			return originalJson;
		}
	}

	public static class GoogleIAB
	{
		/// <summary>
		/// Ignores the key and raises billingNotSupportedEvent at once, before returning; the real
		/// plug-in asks Google Play and can report billing as supported.
		/// </summary>
		public static void init( string publicKey )
		{
			GoogleIABManager.billingNotSupported( "no store" );
		}

		public static void queryInventory( string[] skus )
		{
			GoogleIABManager.queryInventoryFailed( "no store" );
		}

		public static void purchaseProduct( string sku )
		{
			GoogleIABManager.purchaseFailed( "no store" );
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;

		// The way the store's answer would come in; only a test calls it.
		public static void purchaseSucceeded( string purchaseData )
		{
			if( purchaseSucceededEvent != null )
				purchaseSucceededEvent( new GooglePurchase { originalJson = purchaseData } );
		}

		internal static void billingNotSupported( string error )
		{
			if( billingNotSupportedEvent != null )
				billingNotSupportedEvent( error );
		}

		internal static void queryInventoryFailed( string error )
		{
			if( queryInventoryFailedEvent != null )
				queryInventoryFailedEvent( error );
		}

		internal static void purchaseFailed( string error )
		{
			if( purchaseFailedEvent != null )
				purchaseFailedEvent( error );
		}
	}
}
