/*
 * Fades a black overlay from opaque to clear, then destroys its object or only hides the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrightUp : MonoBehaviour
{
	private Image image;
	public bool isDestroyed = true;
	float currentTrans = 255;
	// Use this for initialization
	private void OnEnable() {
		image = GetComponent<Image>();
		currentTrans = 255;
		image.enabled = true;
	}
	// Update is called once per frame
	void LateUpdate () {
		if (currentTrans > 0) {
			image.color = new Color (0, 0, 0, currentTrans / 255);
			// From 255 at 2.5 per frame, alpha reaches zero after 102 frames.
			currentTrans -= 2.5f;
		} else {
			if (isDestroyed) {
				Destroy (gameObject);
			} else {
				image.enabled = false;
			}

		}
	}
}
