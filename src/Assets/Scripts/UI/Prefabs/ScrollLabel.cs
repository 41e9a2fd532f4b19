/*
 * Each frame, shows the up or down arrow while the content is at least threshold away from its top
 * or bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollLabel : MonoBehaviour {
	public Image up;
	public Image down;
	public float threshold = 5.0f;
	
	private RectTransform content;
	private float height;
	
	#region UIBehaviour Methods
	void Awake() {
		content = GetComponent<ScrollRect>().content;
		// Scrollable range is measured once here, so later content resizing is not reflected.
		height = content.rect.size.y - ((RectTransform)transform).rect.size.y;
	}
	
	void Update() {
		up.enabled = content.anchoredPosition.y >= threshold;
		down.enabled = content.anchoredPosition.y -height <= -threshold;
	}
	#endregion
}
