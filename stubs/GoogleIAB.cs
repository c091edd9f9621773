// Stand-in for the billing plug-in: no store is reached. A purchase is answered at once, unpaid;
// only a test's own call sets paid.
using System;

public static class GoogleIAB
{
	public static bool paid;

	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	public static void init (string publicKey)
	{
		Console.WriteLine("billing init " + publicKey);
	}

	public static void purchaseProduct (string sku, string developerPayload)
	{
		Console.WriteLine("purchase " + sku + (paid ? ": paid" : ": unpaid"));
		if (paid)
			purchaseSucceededEvent?.Invoke(sku);
		else
			purchaseFailedEvent?.Invoke("the purchase was not paid");
	}
}
