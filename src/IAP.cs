/*
 * Connects the store to the upgrade screen. initAwal registers the coin500 consumable once, and
 * the store hands back the controller. BuyProductID records which screen asked before it starts a
 * purchase. A paid coin500 bought from screen 0 calls buycoinIAP on the first live upgradeScript,
 * and a failed purchase is only logged.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAP : MonoBehaviour, IStoreListener
{
	public void initAwal()
	{
		if (!this.IsInitialized())
		{
			UnityPurchasing.Initialize(this, new Product("coin500", ProductType.Consumable));
		}
	}

	public bool IsInitialized()
	{
		return this.controller != null;
	}

	/// <summary>
	/// asal is the screen that asks: 0 is the upgrade screen.
	/// </summary>
	public void BuyProductID(string productId, int asal)
	{
		this.asal = asal;
		this.controller.InitiatePurchase(productId);
	}

	public void OnInitialized(StoreController controller)
	{
		this.controller = controller;
	}

	public void ProcessPurchase(Product product)
	{
		if (product.id == "coin500" && this.asal == 0)
		{
			UnityEngine.Object.FindObjectOfType<upgradeScript>().buycoinIAP();
		}
	}

	public void OnPurchaseFailed(string productId)
	{
		Debug.Log("purchase failed: " + productId);
	}

	private StoreController controller;

	private int asal;
}
