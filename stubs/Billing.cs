// Plain stand-in for the in-app billing service: no purchase is ever paid here.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string id);

	void PurchaseCanceled (string id);
}

public static class PELDERIXInAppPurchases
{
	public static void PurchaseItem (string productId, IGSSInAppPurchases listener)
	{
		Debug.Log ("Billing: " + productId + " is not paid");
		listener.PurchaseCanceled (productId);
	}
}
