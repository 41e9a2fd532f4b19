/*
 * Binds one store product, found by id, to price labels. The product is applied when the
 * controller raises its UI update, or at once if the controller is already initialized. Any
 * completed purchase steps back the linked pack canvas, and a click forwards the product to the
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using Toolkit.UI;
using System;

public class ProductItem : MonoBehaviour 
{
    /// <summary>
    /// Must equal a product id in the controller's product list.
    /// </summary>
    public string id;
    public Text priceText;
    public Text polyPriceText;
	public CanvasVisibility packVisibility;
	
    private ShopProduct product;

	private void Awake()
	{
		var purchaseController = PurchaseController.Instance();
		purchaseController.OnUpdateUI += UpdateProduct;
		purchaseController.OnPurchaseComplete += OnPurchaseComplete;
		 
		if(PurchaseController.isInitialized)
		{
			UpdateProduct(PurchaseController.shopProducts);
		}	
	}

    void OnDestroy()
    {
        if(PurchaseController.HasInstance())
        {
            PurchaseController.Instance().OnUpdateUI -= UpdateProduct;
            PurchaseController.Instance().OnPurchaseComplete -= OnPurchaseComplete;
        }
    }

    public void UpdateProduct(ShopProduct[] products)
    {
        // The field product stays null until a list has been applied, and OnPurchaseClicked passes
        // that value on.
        product = Array.Find<ShopProduct>(products, product => product.id.Equals(id));

        priceText.text = product.localizedPriceString;

        if (polyPriceText)
        {
            // The optional second label joins a fixed notice with the same localized price.
            polyPriceText.text = "该资费由运营商收取" + product.localizedPriceString + "元，详情请咨询客服电话：4000-123-456";
        }
    }

	/// <summary>
	/// The parameter id hides the field of the same name and is not read, so any completed purchase
	/// closes packVisibility when it is assigned.
	/// </summary>
	public void OnPurchaseComplete(string id)
	{
		if(packVisibility)
		{
			packVisibility.Back();
		}
	}

    public void OnPurchaseClicked()
    {
        PurchaseController.Instance().OnPurchaseClicked(product);
    }
}
