/*
 * Shows one equipment preview at a time out of ten transforms, grouped as hats, decorations and
 * foot items, and reacts to purchase completion while the canvas is enabled. The ShowHatPack,
 * ShowDecoratePack and ShowFootPack methods each switch on only the transform that matches their
 * argument and hide every other transform. When the purchase id names any of the ten items, the
 * pack canvas steps back. If the pack queue was empty at that moment, the setting canvas opens on
 * tab 1.
 */
using UnityEngine;
using Toolkit.UI;

public class CanvasPackEquip : MonoBehaviour 
{
    public Transform crown;
    public Transform napoleon;
    public Transform aura;
    public Transform devil;
    public Transform respirator;
    public Transform flare;
    public Transform angel;
    public Transform bag;
    public Transform dragon;
    public Transform wings;

    private CanvasVisibility packEquipVisibility;
    private CanvasVisibility settingVisibility;

    /// <summary>
    /// Both canvases are found by object name, so the scene must contain PackEquipCanvas and
    /// SettingCanvas with CanvasVisibility components.
    /// </summary>
    private void Awake()
    {
        packEquipVisibility = GameObject.Find("PackEquipCanvas").GetComponent<CanvasVisibility>();
        settingVisibility = GameObject.Find("SettingCanvas").GetComponent<CanvasVisibility>();
    }

    /// <summary>
    /// The handler is attached only while the object is enabled, so a disabled canvas ignores
    /// purchases.
    /// </summary>
    private void OnEnable()
    {
        var purchaseController = PurchaseController.Instance();
        purchaseController.OnPurchaseComplete += OnPurchaseComplete;
    }

    /// <summary>
    /// Mirrors OnEnable, and checks HasInstance so disabling during teardown does not call
    /// Instance() when no controller exists.
    /// </summary>
    private void OnDisable()
    {
        if (PurchaseController.HasInstance())
        {
            PurchaseController.Instance().OnPurchaseComplete -= OnPurchaseComplete;
        }
    }

    /// <summary>
    /// Only the matching hat shows; for example, Hat.Napoleon activates napoleon and hides the
    /// other nine transforms.
    /// </summary>
    public void ShowHatPack(Hat hat)
    {
        crown.gameObject.SetActive(hat == Hat.Crown);
        napoleon.gameObject.SetActive(hat == Hat.Napoleon);
        aura.gameObject.SetActive(hat == Hat.Aura);

        devil.gameObject.SetActive(false);
        respirator.gameObject.SetActive(false);
        flare.gameObject.SetActive(false);
        angel.gameObject.SetActive(false);
        bag.gameObject.SetActive(false);
        dragon.gameObject.SetActive(false);
        
        wings.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the matching decoration shows; for example, Decorate.Bag leaves bag as the one active
    /// transform.
    /// </summary>
    public void ShowDecoratePack(Decorate decorate)
    {
        crown.gameObject.SetActive(false);
        napoleon.gameObject.SetActive(false);
        aura.gameObject.SetActive(false);

        devil.gameObject.SetActive(decorate == Decorate.Devil);
        respirator.gameObject.SetActive(decorate == Decorate.Respirator);
        flare.gameObject.SetActive(decorate == Decorate.Flare);
        angel.gameObject.SetActive(decorate == Decorate.Angel);
        bag.gameObject.SetActive(decorate == Decorate.Bag);
        dragon.gameObject.SetActive(decorate == Decorate.Dragon);
        
        wings.gameObject.SetActive(false);
    }

    /// <summary>
    /// Wings is the only foot item, so this shows wings when foot is Foot.Wings and otherwise
    /// leaves all ten hidden.
    /// </summary>
    public void ShowFootPack(Foot foot)
    {
        crown.gameObject.SetActive(false);
        napoleon.gameObject.SetActive(false);
        aura.gameObject.SetActive(false);

        devil.gameObject.SetActive(false);
        respirator.gameObject.SetActive(false);
        flare.gameObject.SetActive(false);
        angel.gameObject.SetActive(false);
        bag.gameObject.SetActive(false);
        dragon.gameObject.SetActive(false);

        wings.gameObject.SetActive(foot == Foot.Wings);
    }

    public void OnPurchaseComplete(string id)
    {
        // The id is compared with enum names, so it must equal the item's enum name exactly, such
        // as "Crown".
        if(id.Equals(Hat.Crown.ToString()) || id.Equals(Hat.Napoleon.ToString()) || id.Equals(Hat.Aura.ToString())
            || id.Equals(Decorate.Devil.ToString()) || id.Equals(Decorate.Respirator.ToString()) || id.Equals(Decorate.Flare.ToString()) 
            || id.Equals(Decorate.Angel.ToString()) || id.Equals(Decorate.Bag.ToString()) || id.Equals(Decorate.Dragon.ToString())
            || id.Equals(Foot.Wings.ToString()))
        {
            // The queue count is read before Back() runs, so the decision reflects the queue as it
            // stood when the purchase completed.
            var isLast = false;

            if (PackController.queue.Count == 0)
            {
                isLast = true;
            }

            packEquipVisibility.Back();

            if (isLast)
            {
                // When no more packs are queued, the flow goes on to the setting canvas and
                // selects its tab with index 1.
                PackController.Instance().ShowCanvas(settingVisibility, false);
                settingVisibility.GetComponent<CanvasSetting>().SelectTab(1);
            }
        }
    }

}
