/*
 * Drives one character entry in the shop list with a two-click flow. The first click on an
 * unpurchased entry selects it. A second click buys it, either with coins or, for rmbItem entries,
 * through the purchase controller. Clicking a purchased entry equips it. After each click every
 * sibling PlayerItem refreshes its purchased look and loses its selection, and the clicked entry
 * is selected again if it is still unpurchased. RmbItem entries other than Yak also take prices
 * from the controller's product list and replay the click when a purchase completes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Toolkit.Utils;

public class PlayerItem : MonoBehaviour, IPointerClickHandler
{
	public bool rmbItem;
	/// <summary>
	/// Coin cost, checked against totalCoins for entries that are not rmbItem.
	/// </summary>
	public int price;

	public PlayerType playerType;

    public Image coverImage;
    public Image selectingImage;
    public Text titleText;
    public Text countText;
    public Text priceText;

	private Image backgroundImage;
	
	private ShopProduct product;

    private AudioSource equipAudioSource;

	/// <summary>
	/// Selection state is stored in the selecting image's enabled flag, not in a field.
	/// </summary>
	public bool selected
    {       
        get
        {
            return selectingImage.enabled;
        }
        set
        {
            selectingImage.enabled = value;
                
            // A coin entry the player cannot afford cannot be selected; with price 100 and 80
            // coins, setting true leaves it false.
            if(selectingImage.enabled && !rmbItem && PreferencesManager.totalCoins < price)
            {
                selectingImage.enabled = false; 
            }
        }   
    }

    /// <summary>
    /// Reading gives the saved purchase flag, while writing only restyles the entry; UpdateState
    /// connects the two.
    /// </summary>
    public bool purchased
    {
		get
		{
			return PreferencesManager.IsItemPurchasedPlayerType(playerType);
		}
		set
		{
            if(value)
            {
				coverImage.enabled = false;
				backgroundImage.color = Color.white;

				if(playerType == PreferencesManager.playerType)
				{
					// The equipped entry is tinted (255, 228, 134), and the title, count and price
					// texts take the same color.
					backgroundImage.color = new Color(1f, 228/255f, 134/255f);
					priceText.text = "已装备";
				}
				else
				{
					backgroundImage.color = Color.white;
					priceText.text = "已获取";
				}

				titleText.color = backgroundImage.color;
				countText.color = backgroundImage.color;
				priceText.color = backgroundImage.color;
            }
            else
            {
				coverImage.enabled = true;
				backgroundImage.color = Color.clear;

				if(rmbItem)
				{
					// Uses the store's localized price, which needs UpdateProduct to have set
					// product.
					priceText.text = product.localizedPriceString;
				}
				else
				{
					priceText.text = price.ToString();
				}
			}
		}
    }

    private void Awake()
    {
		backgroundImage = GetComponent<Image>();

		equipAudioSource = GetComponentInParent<AudioSource>();

		// Only rmbItem entries other than Yak listen for store events.
		if(rmbItem && playerType != PlayerType.Yak)
		{
			var purchaseController = PurchaseController.Instance();
			purchaseController.OnUpdateUI += UpdateProduct;
			purchaseController.OnPurchaseComplete += OnPurchaseComplete;
			
			// If the controller already initialized, the UI update has already fired, so the
			// product list is applied here.
			if(PurchaseController.isInitialized)
			{
				UpdateProduct(PurchaseController.shopProducts);
			}	
		}
    }

    /// <summary>
    /// Each time the list opens, the purchased look is refreshed and any earlier selection is
    /// cleared.
    /// </summary>
    private void OnEnable()
    {
		UpdateState();

		selected = false;
    }		

	void OnDestroy()
	{
		// The same condition as Awake, so only the handlers that were added get removed.
		if(rmbItem && playerType != PlayerType.Yak && PurchaseController.HasInstance())
		{
			PurchaseController.Instance().OnUpdateUI -= UpdateProduct;	
			PurchaseController.Instance().OnPurchaseComplete -= OnPurchaseComplete;
		}
	}

	public void UpdateProduct(ShopProduct[] products)
	{
		// The store product is matched by the character's enum name.
		product = Array.Find<ShopProduct>(products, product => product.id.Equals(playerType.ToString()));
		priceText.text = product.localizedPriceString;
	}

	public void OnPurchaseComplete(string id)
	{
		// Every subscribed entry replays the click whatever the id is, so the whole list refreshes
		// and the entry equips if preferences now record it as purchased.
		OnPointerClick(null);
	}

	public void UpdateState()
	{
		purchased = PreferencesManager.IsItemPurchasedPlayerType(playerType);
	}

	public virtual void OnPointerClick(PointerEventData eventData)
    {       
        // purchased is read from preferences, so a purchase recorded earlier in this click is seen
        // straight away.
        if(purchased)
        {
			if(PreferencesManager.playerType != playerType)
			{
				PreferencesManager.playerType = playerType;
				// Lives are recalculated because the chosen character changed.
				ProgressController.UpdateLives();

                equipAudioSource.Play();                
			}
        }
        else if(selected)
        {
			if(rmbItem)
			{
				// For store items the purchase is handed to the controller, and its completion
				// comes back through OnPurchaseComplete.
				PurchaseController.Instance().OnPurchaseClicked(product);
			}		
            else if(PreferencesManager.totalCoins >= price)
            {
				// For example, with 200 coins and price 50, the balance drops to 150 before the
				// purchase is recorded.
				PreferencesManager.totalCoins -= price;

				TDGAItem.OnPurchase(titleText.text, 1, price);
							
				PreferencesManager.PurchaseItemPlayer(playerType);
            }
        }

		// This loop includes this entry, so its own selection is also cleared before the check
		// below.
		foreach(Transform item in transform.parent)
		{
			var playerItem = item.GetComponent<PlayerItem>();

			if(playerItem)
			{
				playerItem.UpdateState();
				playerItem.selected = false;
			}
		}

		// An entry still unpurchased after the click stays selected, so the next click buys it; an
		// entry just bought is not reselected.
		if(!purchased)
		{
			selected = true;
		}
    }   
}
