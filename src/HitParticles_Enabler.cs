/*
 * Destroys its own GameObject two seconds after it starts, so spawned hit sparks remove
 * themselves.
 */
using UnityEngine;
using System.Collections;

public class HitParticles_Enabler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine (delayed_DestroySparks ());
	}

	IEnumerator delayed_DestroySparks(){
		yield return new WaitForSeconds (2);
		Destroy (this.gameObject);
	}
}
