using UnityEngine;

public class HitHint2 : MonoBehaviour {
	public levelController LC;


	void OnTriggerEnter(Collider other){
		
		// The object stays active, so each entry calls ShowLevelWinDialog again.
		if (other.gameObject.CompareTag ("Player")) {
			Debug.Log ("Enter In Collider");
			LC.ShowLevelWinDialog();
		}
	}
}
