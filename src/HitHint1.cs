using UnityEngine;
using System.Collections;

public class HitHint1 : MonoBehaviour {
	public LevelConroller2 LC;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Checks the collider's own tag, not its root, so the Player tag must be on the colliding
	/// object.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("Player")) {
			LC.ShowPickingUp();
			// The hint fires once and turns itself off 0.2 seconds after the player enters.
			StartCoroutine (DisableGameObject ());
		}
	}

	IEnumerator DisableGameObject(){
		yield return new WaitForSeconds (0.2f);
		this.gameObject.SetActive (false);
	}
}
