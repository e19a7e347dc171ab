/*
 * Plays a one-time tutorial. When the player's root enters the trigger, the kick and punch
 * Animators run for two seconds and are then switched off. Tutorial_Done is stored as 1 in
 * PlayerPrefs, so on later Starts this object deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class Fight_Tutorial : MonoBehaviour {
	public GameObject kick;
	public GameObject puch;
	public GameObject robot;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Tutorial_Done", 0) == 1) {
			this.gameObject.SetActive (false);
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.transform.root.CompareTag ("Player")) {
			StartCoroutine(delayed_animatorResponse());
		}
	}

	IEnumerator delayed_animatorResponse(){
		kick.GetComponent<Animator> ().enabled = true;
		puch.GetComponent<Animator> ().enabled = true;
		yield return new WaitForSeconds (2);
		kick.GetComponent<Animator> ().enabled = false;
		puch.GetComponent<Animator> ().enabled = false;
		PlayerPrefs.SetInt ("Tutorial_Done", 1);
	}
}
