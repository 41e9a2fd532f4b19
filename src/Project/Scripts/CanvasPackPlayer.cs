/*
 * Shows one of four player-character previews and closes the player pack canvas when one of those
 * characters is bought. Purchase notifications are handled only while the object is enabled. Once
 * the canvas has stepped back, an empty pack queue sends the flow on to the setting canvas's tab
 * 1.
 */
using UnityEngine;
using Toolkit.UI;

public class CanvasPackPlayer : MonoBehaviour 
{
    public Transform yak;
    public Transform dog;
    public Transform pumpkin;
    public Transform ghost;

    private CanvasVisibility packPlayerVisibility;
    private CanvasVisibility settingVisibility;

    private void Awake()
    {
        // The scene must contain objects named PackPlayerCanvas and SettingCanvas with
        // CanvasVisibility components.
        packPlayerVisibility = GameObject.Find("PackPlayerCanvas").GetComponent<CanvasVisibility>();
        settingVisibility = GameObject.Find("SettingCanvas").GetComponent<CanvasVisibility>();  
    }

    private void OnEnable()
    {
        var purchaseController = PurchaseController.Instance();
        purchaseController.OnPurchaseComplete += OnPurchaseComplete;
    }

    /// <summary>
    /// HasInstance avoids calling Instance() when no controller exists during teardown.
    /// </summary>
    private void OnDisable()
    {
        if (PurchaseController.HasInstance())
        {
            PurchaseController.Instance().OnPurchaseComplete -= OnPurchaseComplete;
        }
    }

    /// <summary>
    /// Exactly the preview whose type equals player stays active; for example, PlayerType.Ghost
    /// hides yak, dog and pumpkin.
    /// </summary>
    public void ShowPlayerPack(PlayerType player)
    {
        yak.gameObject.SetActive(player == PlayerType.Yak);
        dog.gameObject.SetActive(player == PlayerType.Dog);
        pumpkin.gameObject.SetActive(player == PlayerType.Pumpkin);
        ghost.gameObject.SetActive(player == PlayerType.Ghost);

    }

    public void OnPurchaseComplete(string id)
    {
        // The id must equal one of the four character enum names.
        if(id.Equals(PlayerType.Yak.ToString()) || id.Equals(PlayerType.Dog.ToString())
           || id.Equals(PlayerType.Pumpkin.ToString()) || id.Equals(PlayerType.Ghost.ToString()))
        {
            // The queue is checked before Back(), so the decision reflects the queue when the
            // purchase completed.
            var isLast = false;

            if (PackController.queue.Count == 0)
            {
                isLast = true;
            }
            
            packPlayerVisibility.Back();

            if (isLast)
            {
                PackController.Instance().ShowCanvas(settingVisibility, false);
                settingVisibility.GetComponent<CanvasSetting>().SelectTab(1);
            }
        }
    }

}
