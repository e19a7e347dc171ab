/*
 * A "lady"-tagged collider entering this trigger starts falling one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneCollision : MonoBehaviour {

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("lady"))
		{
			StartCoroutine (ShowFalling (other));

		}
	}
	IEnumerator ShowFalling(Collider other)
	{
		yield return new WaitForSeconds (1);
		// Requires a legacy Animation component with a "falling" clip on the entering object.
		other.gameObject.GetComponent<Animation> ().CrossFade ("falling");

	}
}
