/*
 * Switches an icon between a selected look and an unselected look through a write-only active
 * property. While the selecting image is shown, it spins every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconLabel : MonoBehaviour 
{
    public Image yellowBorderImage;
    public Image whiteBorderImage;
    public Image coverImage;
    public Image selectingImage;
    
    public bool active
    {
        set
        {
            selectingImage.enabled = value;
            whiteBorderImage.enabled = value;
            yellowBorderImage.enabled = !value;
            // The cover is hidden whichever value is written.
            coverImage.enabled = false; 
        }
    }

    private void Update()
    {
        if(selectingImage.enabled)
        {
            // Turns -5° about z on each frame, so the speed depends on frame rate: 300° per second
            // at 60 fps.
            selectingImage.rectTransform.Rotate(Vector3.back * 5);
        }
    }   
}
