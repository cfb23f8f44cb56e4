// Stand-in for the billing plug-in: purchases answer unpaid and never complete.
using System;
using UnityEngine;

public static class IAPAndroid
{
	public static void initIAP(string publicKey) { Debug.Log("Billing: initIAP"); }

	public static void buyItem(string productId) { Debug.Log("Billing: buyItem " + productId + " (unpaid)"); }
}

public static class IAPManager
{
	public static event Action<string> OnInAppOK;

	// Only a test calls this: the stand-in itself never completes a purchase.
	public static void completePurchaseForTest(string productId)
	{
		if (OnInAppOK != null) OnInAppOK(productId);
	}
}
