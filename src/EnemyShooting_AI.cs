/*
 * Drives an enemy that reacts to the player's distance in every LateUpdate. Within 10 units it
 * turns toward the player and marks it detected; between 10 and 20 it turns, walks forward and
 * hides the tracer and muzzle flash. Once detected, a linecast from rayCast_Origin to the player
 * checks line of sight; if the player is the first thing hit, the enemy starts its shooting
 * effects and applies hitdamage through the player's vIDamageReceiver. The petroling flag, which
 * HealthManager sets when this enemy is damaged, makes it chase from any range. Start fills in the
 * references that LateUpdate depends on.
 */
using UnityEngine;
using System.Collections;
using Invector;
using Invector.EventSystems;
using Invector.CharacterController;
using UnityEngine.AI;

public class EnemyShooting_AI : MonoBehaviour {
	public NavMeshAgent agent;
	public bool stop;
	public bool detected;
	public bool onceAdder;
	public bool petroling;
	public bool pingPong;
	public bool died;
	public float currentDistance_FromPlayer;
	public GameObject player;
	public GameObject enemyGun;
	public GameObject rayCast_Origin;
	public GameObject rayCast_Destination;
	public GameObject muzzleFlash;
	public GameObject bulletTracer;
	public Animation anim;
	public string envTag;
	public float rotationtime;
	public float speed;
	public ParticleSystem pst;
	private RaycastHit hit;
	public GameObject[] patrollingArea;
	public int currentWaypoint_number;
	public vDamage hitdamage;
	bool once;
	bool soundPlay;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation> ();
		agent = GetComponent<NavMeshAgent> ();
		player = GameObject.FindGameObjectWithTag ("Player");
		// Takes the fourth child of the hierarchy as the gun, so this prefab must have at least
		// four children.
		enemyGun = transform.GetChild (3).gameObject;
		// The linecast aims at the player's pivot position.
		rayCast_Destination = player.gameObject;
		pst = bulletTracer.GetComponent<ParticleSystem> ();
	}
	
	public void LateUpdate () {
		// Needs a HealthManager on the same object. When this enemy is dead or the player has been
		// cleared, the else branch hides the effects.
		if (!GetComponent<HealthManager> ().isDead && player != null) {
			if (player != null) {
				currentDistance_FromPlayer = Vector3.Distance (this.gameObject.transform.position, player.transform.position);
			}
			// At 20 units or more neither branch runs, so detected keeps its value from the last
			// frame where a branch did run.
			if (currentDistance_FromPlayer < 10 && player != null) {
				LookatPlayer ();
				detected = true;
			}
			else if (currentDistance_FromPlayer < 20 && player != null) {
				detected = false;
				LookatPlayer ();
				chase ();
				var emission = pst.emission;
				emission.enabled = false;
				muzzleFlash.GetComponent<MeshRenderer> ().enabled = false;
			}

			// While petroling, the enemy walks toward the player at any distance of 10 or more,
			// including beyond 20.
			if (petroling) {

				if (currentDistance_FromPlayer < 10 && player != null) {
					LookatPlayer ();

				} else {
					LookatPlayer ();
					chase ();
				}

			}
			if (detected) {
				
				agent.stoppingDistance = currentDistance_FromPlayer;
				// Linecast reports the first collider between the two points, so a wall in between
				// means no shot and no damage this frame.
				if (Physics.Linecast (rayCast_Origin.transform.position, rayCast_Destination.transform.position, out hit)) {
					if (hit.transform.CompareTag ("Player")) {
						if (!died) {
							startFiring ();
						}
						// Damage is applied on every frame in which the line of sight stays clear,
						// not once per shot.
						player.gameObject.GetComponent<vIDamageReceiver> ().TakeDamage (hitdamage, true);
						// When the player's health reaches zero, player is cleared. From then on
						// the outer check fails and the else branch keeps the effects off.
						if (player.gameObject.GetComponent<vThirdPersonController> ().currentHealth <= 0) {
							detected = false;
							player = null;
							muzzleFlash.SetActive (false);
							bulletTracer.SetActive (false);
							GetComponent<AudioSource> ().Stop ();
						}
					}
                    
				}
				Debug.DrawLine (rayCast_Origin.transform.position, rayCast_Destination.transform.position, Color.red);
			}
		} else {
			muzzleFlash.SetActive (false);
			bulletTracer.SetActive (false);
		}

	}


	public void LookatPlayer(){
		// Slerp moves part of the way each frame: with rotationtime 5 at 60 fps, t is about 0.083,
		// so the enemy turns about 8% of the remaining angle per frame.
		Quaternion lookComplete = Quaternion.LookRotation(player.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, lookComplete, Time.deltaTime * rotationtime);
	}

	public void chase(){
		// Translate works in local space, so after LookatPlayer this walks toward the player at
		// speed units per second.
		transform.Translate(Vector3.forward*speed*Time.deltaTime);
		anim.Play ("walk");
	
			}

	/// <summary>
	/// Holds onceAdder true for two seconds and then clears it.
	/// </summary>
	IEnumerator delayedAdder(){
		onceAdder = true;
		yield return new WaitForSeconds(2f);
		onceAdder = false;
	}

	void startFiring(){
		// soundPlay latches, so the AudioSource starts on the first call rather than restarting on
		// every frame of firing.
		if (!soundPlay) {
			GetComponent<AudioSource> ().Play ();
			soundPlay = true;
		}
		if (!anim.IsPlaying ("shooting")) {
			anim.Play ("shooting");
		}
		var emission = pst.emission;
		emission.enabled = true;
		bulletTracer.transform.LookAt (player.transform);
		muzzleFlash.GetComponent<MeshRenderer> ().enabled = true;
		// Random.Range with ints excludes the upper bound, so each frame adds 1 to 4 degrees to
		// the flash's y rotation to vary its look.
		muzzleFlash.transform.localEulerAngles = new Vector3(muzzleFlash.transform.localEulerAngles.x,muzzleFlash.transform.localEulerAngles.y + Random.Range(1,5),muzzleFlash.transform.localEulerAngles.z);

	}




}
