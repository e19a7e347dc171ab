/*
 * Guides a spawned rocket. Start stores every object tagged "Enemy" and the "Launcher", picks the
 * enemy nearest the launcher, and uses iTween to move the rocket to that enemy's current position
 * over two seconds. Each LateUpdate repeats the selection so the marker on child 0 follows the
 * nearest surviving enemy; the tween itself is set only once in Start. On any collision the rocket
 * deals 300 damage to an Enemy, hides the marker, spawns the damage and explosion objects and
 * destroys itself.
 */
using UnityEngine;

public class HomingMissile_Launcher : MonoBehaviour {
	public GameObject closestTarget;
	public GameObject rocketLauncher;
	public GameObject explosiveDamage;
	public GameObject explosion;
	public GameObject noTarget;
	public GameObject[] enemiesInScene;
	public float velocity;
	GameObject nearestEnemy;
	public bool enemyFound;
	// Use this for initialization
	void Start () {
		enemiesInScene = GameObject.FindGameObjectsWithTag ("Enemy");
		rocketLauncher = GameObject.FindWithTag ("Launcher");
		fireRocket ();
		flyToTarget ();
	}
	
	void LateUpdate () {
		fireRocket ();
	}

	void flyToTarget(){
		this.transform.LookAt (closestTarget.transform);
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", closestTarget.transform.position.x, "y", closestTarget.transform.position.y,"z",closestTarget.transform.position.z,"time",2.0f));
	}

	void fireRocket(){
		// Falls back to noTarget when the stored list is empty or its first entry has been
		// destroyed.
		if ((enemiesInScene.Length >0) && (enemiesInScene[0] != null)) {
			closestTarget = findClosestTarget ();
			enemyFound = true;
			closestTarget.transform.GetChild (0).gameObject.SetActive (true);

		} else {
			closestTarget = noTarget;

		}
	}

	GameObject findClosestTarget(){
		float distance = Mathf.Infinity;
		for (int i = 0; i < enemiesInScene.Length; i++) {
			// Enemies destroyed since the rocket spawned are skipped.
			if (enemiesInScene [i] == null) {
				continue;
			}
			Vector3 distanceDiff = enemiesInScene [i].transform.position - rocketLauncher.transform.position;
			// Compares squared distances, which keep the same order without a square root: 3 and 4
			// units compare as 9 and 16.
			float currentDistance = distanceDiff.sqrMagnitude;
			if (currentDistance < distance) {
				nearestEnemy = enemiesInScene [i];
				distance = currentDistance;
			}
		}
		// Clears every marker and then lights only the nearest one, so only one enemy shows as
		// targeted.
		for (int i = 0; i < enemiesInScene.Length; i++) {
			if (enemiesInScene [i] == null) {
				continue;
			}
			enemiesInScene [i].transform.GetChild (0).gameObject.SetActive (false); 
		}
		nearestEnemy.transform.GetChild (0).gameObject.SetActive (true); 

		return nearestEnemy;
	}

	void OnCollisionEnter(Collision col){

		if (col.transform.CompareTag ("Enemy")) {
			col.transform.GetComponent<HealthManager> ().applyDamage (300);
		}
		// nearestEnemy can be destroyed by this same hit, so it is checked before its marker is
		// hidden.
		if (enemyFound && nearestEnemy != null) {
			nearestEnemy.transform.GetChild (0).gameObject.SetActive (false);
		}
		Instantiate (explosiveDamage, this.transform.position, this.transform.rotation);
		Instantiate (explosion, this.transform.position, this.transform.rotation);
		Destroy (this.gameObject);

	}
}
