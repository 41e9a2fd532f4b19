/*
 * Two-step guide over an item button: both clicks pass through to buttonItem, the first changes
 * the tip and the second hides the guide; later clicks do nothing else.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonItemGuide : MonoBehaviour, IPointerClickHandler {

    public ButtonItem buttonItem;
    public Text tips;

    private int count;

    private void Awake()
    {
        tips.text = "点击图标选中装备";
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (count == 0) {
            buttonItem.OnPointerClick(eventData);
            tips.text = "再次点击进行购买";
        } else if (count == 1) {
            buttonItem.OnPointerClick(eventData);
            GetComponentInParent<CanvasSetting>().HideGudie();
        }
        count++;
    }
}
