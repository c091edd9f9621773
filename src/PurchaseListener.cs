using System;
using UnityEngine;

/// <summary>
/// Hands the store's answer to the play button on this object, or the error to the game over screen.
/// </summary>
[Serializable]
public class PurchaseListener : MonoBehaviour
{
	public void Start ()
	{
		GoogleIAB.purchaseSucceededEvent += PurchaseSucceeded;
		GoogleIAB.purchaseFailedEvent += PurchaseFailed;
	}
	
	public void OnDestroy ()
	{
		GoogleIAB.purchaseSucceededEvent -= PurchaseSucceeded;
		GoogleIAB.purchaseFailedEvent -= PurchaseFailed;
	}
	
	void PurchaseSucceeded (string sku)
	{
		gameObject.SendMessage("PurchaseProduct", true);
	}
	
	void PurchaseFailed (string error)
	{
		GameObject.FindGameObjectWithTag("GameOverScreen").SendMessage("ItunesError");
	}
}
