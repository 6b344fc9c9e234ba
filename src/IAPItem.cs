/*
 * Copies a store product's localized metadata and store-specific ID into plain serializable fields
 * that can be stored or passed on without the Product.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class IAPItem
{
    public string title;
	public string description;
	public float priceValue;
	public string price;
	public string currencyCode;
    public string sku;
	
    public IAPItem()
            : base()
    {
    }

    public IAPItem(Product product)
    {
        title = product.metadata.localizedTitle;
        description = product.metadata.localizedDescription;
        // The decimal localized price is narrowed to float, so precision may drop.
        priceValue = Convert.ToSingle(product.metadata.localizedPrice);
        price = product.metadata.localizedPriceString;
        currencyCode = product.metadata.isoCurrencyCode;
        sku = product.definition.storeSpecificId;
    }
}
