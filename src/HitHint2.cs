using UnityEngine;

public class HitHint2 : MonoBehaviour {
	public LevelConroller2 LC;


	void OnTriggerEnter(Collider other){
		
		// The object stays active, so each entry calls ShowLevelWin again.
		if (other.gameObject.CompareTag ("Player")) {
			Debug.Log ("Enter In Collider");
			LC.ShowLevelWin();
		}
	}
}
