using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store's listener for the shop: registers the gem products of its ShopGemItems, hands each
/// item its price once the store is up, and adds the gems of a paid purchase.
/// </summary>
public class Purchaser : SceneSingleton<Purchaser>, IStoreListener
{
	public ShopGemItem[] items;

	private IStoreController _controller;

	void Start()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (ShopGemItem item in items)
		{
			item.SetShopGemItem(null);
			builder.AddProduct(item._skuid, ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyProductID(string productId)
	{
		_controller.InitiatePurchase(_controller.products.WithID(productId));
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		_controller = controller;
		foreach (ShopGemItem item in items)
		{
			item.SetShopGemItem(new IAPItem(controller.products.WithID(item._skuid)));
		}
		NotificationCenter.Instance.SendNotification(Message.Purchaser_Initialized);
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogWarning("Purchaser init failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		GameData.AddGem(Finish(args.purchasedProduct)._value);
		NotificationCenter.Instance.SendNotification(Message.Purchaser_Purchase_Completed);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase failed: " + product.definition.id + " " + reason);
		Finish(product);
	}

	// The answer frees the item's button and puts its price back.
	private ShopGemItem Finish(Product product)
	{
		ShopGemItem found = null;
		foreach (ShopGemItem item in items)
		{
			if (item._skuid == product.definition.id)
			{
				found = item;
			}
		}
		found._purchasing = false;
		found.UpdateGemItemPrice();
		return found;
	}
}
