/*
 * Builds the purchase list inside a horizontally sized content rect. Awake takes the width of each
 * slot from the starting layout, adds the super product at the front if it is not yet bought, and
 * removes the micro cubes product if it is already bought. The rect width is then recalculated as
 * slot width times child count. Products that are bought later are destroyed immediately and the
 * width shrinks to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPurchase : MonoBehaviour 
{
    public Transform productSuperPrefab;
    public Transform productMicroCubesTransfrom;
    public Transform content;

    private Transform productFirstTransform;
    private Transform productSuperTransform;
    /// <summary>
    /// The width of one slot, taken from the layout as authored before any child is added or
    /// removed.
    /// </summary>
    private float size;

    private bool listenerEnabled;

    private void Awake()
    {
        var sizeDelta = content.GetComponent<RectTransform>().sizeDelta;
        // This assumes content has at least one child at Awake. For example, a width of 900 with 3
        // children gives 300 per slot.
        size = sizeDelta.x / content.childCount;

        var isSuperPurchased = PreferencesManager.IsPackPurchased(PurchasePack.PurchasePackSuper);
        var isMicroCubesPurchased = PreferencesManager.IsPackPurchased(PurchasePack.PurchasePackMicroCubes);
        
        if(!isSuperPurchased)
        {
            productSuperTransform = Instantiate(productSuperPrefab);
            productSuperTransform.SetParent(content, false);
            // Putting the super product first makes it the leftmost entry.
            productSuperTransform.SetAsFirstSibling();
        }

        if (isMicroCubesPurchased && productMicroCubesTransfrom)
        {
            // DestroyImmediate removes the child at once, so the childCount read later is already
            // reduced; Destroy would leave it in place until the frame ends.
            DestroyImmediate(productMicroCubesTransfrom.gameObject);
        }

        if (!isSuperPurchased || isMicroCubesPurchased)
        {
            // With the super product added to 3 children, a slot width of 300 gives a width of 4 ×
            // 300 = 1200.
            UpdateSize(content.childCount);

            var purchaseController = PurchaseController.Instance();
            purchaseController.OnPurchaseComplete += OnPurchaseComplete;

            listenerEnabled = true;
        }
    }

    private void OnDestroy()
    {
        if (listenerEnabled && PurchaseController.HasInstance())
        {   
            PurchaseController.Instance().OnPurchaseComplete -= OnPurchaseComplete;
        }
    }

    public void UpdateSize(int count)
    {
        // Only the width changes; the height is kept as it is.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(count * size, content.GetComponent<RectTransform>().sizeDelta.y);
    }

    public void OnPurchaseComplete(string id)
    {
        if(id.Equals(PurchasePack.PurchasePackSuper.ToString()))
        {
            if(productSuperTransform)
            {
                // The immediate destroy lets the following childCount read already count one fewer
                // child, so the width drops by one slot.
                DestroyImmediate(productSuperTransform.gameObject);
                UpdateSize(content.childCount);
            }
        }
        else if(id.Equals(PurchasePack.PurchasePackMicroCubes.ToString()) && productMicroCubesTransfrom)
        {
            DestroyImmediate(productMicroCubesTransfrom.gameObject);
            UpdateSize(content.childCount);
        }
    }
}
