/*
 * Spins the object one full z turn over two seconds, regardless of time scale.
 */
using UnityEngine;

public class ButtonAnimation : MonoBehaviour
{
	// Use this for initialization
	private void OnEnable() {
		iTween.RotateBy (gameObject, iTween.Hash ("z", 1f, "time", 2f, "ignoretimescale", true, "oncomplete", "resetObject"));
	}

	/// <summary>
	/// iTween calls this by name when the spin completes.
	/// </summary>
	private void resetObject() {
		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
	}
}
