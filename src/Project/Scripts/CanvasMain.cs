/*
 * Sets up the main canvas's logo, circle and super-purchase button. If the super pack is already
 * bought, Awake destroys the button. Otherwise Awake subscribes to purchase completion and removes
 * the button once that pack's id arrives. OnDestroy unsubscribes only when Awake subscribed.
 */
using UnityEngine;

public class CanvasMain : MonoBehaviour 
{
    public Transform logo;
    public Transform circle;
    public Transform superButton;

    /// <summary>
    /// Set only when Awake subscribed, so OnDestroy removes exactly the handler that was added.
    /// </summary>
    private bool listenerEnabled;

    public void Reset()
    {
        logo.localScale = Vector3.one;
        // The circle starts at 60% of its size on x and y, with z left at 1.
        circle.localScale = new Vector3(0.6f, 0.6f, 1);
    }

    private void Awake()
    {
        var isPurchased = PreferencesManager.IsPackPurchased(PurchasePack.PurchasePackSuper);
        
        if(isPurchased)
        {
            Destroy(superButton.gameObject);
        }
        
        if(!isPurchased)
        {
            var purchaseController = PurchaseController.Instance();
            purchaseController.OnPurchaseComplete += OnPurchaseComplete;
            
            listenerEnabled = true;     
        }   
    }

    private void Start()
    {
        PackController.Instance().RandomPack(0.5f);
    }

    private void OnDestroy()
    {
        // HasInstance is checked first, so teardown never calls Instance() when no controller
        // exists.
        if(listenerEnabled && PurchaseController.HasInstance())
        {   
            PurchaseController.Instance().OnPurchaseComplete -= OnPurchaseComplete;
        }   
    }   

    public void OnPurchaseComplete(string id)
    {   
        // The superButton test is false once the object is destroyed, so a repeated notification
        // does nothing.
        if(id.Equals(PurchasePack.PurchasePackSuper.ToString()) && superButton)
        {   
            Destroy(superButton.gameObject);    
        }   
    }
}
