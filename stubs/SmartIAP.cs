// Stand-in for the SmartIAP billing service: a plain stand-in with no store behind it. It answers unpaid:
// Purchase completes nothing. Only a test's own call to CompletePurchaseForTest tells the game of a
// completed purchase, through OnPurchaseCompleted.
using System;

public class SmartIAP
{
	static readonly SmartIAP store = new SmartIAP();

	public static event Action<string> OnPurchaseCompleted;

	public static SmartIAP Instance() { return store; }

	public string GetItemPrice(string productId) { return string.Empty; }

	public void Purchase(string productId)
	{
		Console.WriteLine("[store] purchase of " + productId + " not completed: unpaid");
	}

	internal static void Reset() { OnPurchaseCompleted = null; }

	public void CompletePurchaseForTest(string productId)
	{
		if (OnPurchaseCompleted != null) OnPurchaseCompleted(productId);
	}
}
