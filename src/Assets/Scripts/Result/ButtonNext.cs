/*
 * On each enable picks one of two labels from GameController.showBackButton; a click, if
 * interactable, calls GameController.NextLevel whatever the label says.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonNext : MonoBehaviour, IPointerClickHandler {

    public Text text;
    
    private void Awake()
    {
        // Overwrites any inspector-assigned text with the first child Text.
        text = GetComponentInChildren<Text>();
    }

    private void OnEnable()
    {
        string name;
        if (GameController.showBackButton) name = "主界面";
        else name = "下一关";
        text.text = name;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GetComponent<Button>().interactable) return;

        GameController.Instance().NextLevel();
    }

}
