/*
 * Fires rockets from a UI button. Each press sets wasFired, plays the fireRocket sound and, half a
 * second later, spawns the rocket prefab at the spawn point using the prefab's own rotation. The
 * first press also starts a loop that waits three seconds and then restarts itself.
 */
using UnityEngine;
using System.Collections;

public class LauncherMechanics_Handler : MonoBehaviour {
	public GameObject rocketSpawn_Point;
	public GameObject launcherButton;
	public GameObject rocket;
	public bool wasFired;
	public bool onceCall;
	public AudioSource fireRocket;
	public Collider Player;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void rocketLauncher_Clicked(){
		wasFired = true;
		// One text loop serves every press.
		if (!onceCall) {
			StartCoroutine (delayed_TextON_OFF ());
		}
		onceCall = true;
		StartCoroutine (delayedRocketFire ());
	}

	IEnumerator delayedRocketFire(){
		fireRocket.Play ();
		yield return new WaitForSeconds (0.5f);
		Instantiate (rocket, rocketSpawn_Point.transform.position, rocket.transform.rotation);

	}

	IEnumerator delayed_TextON_OFF(){

		yield return new WaitForSeconds (2);
		yield return new WaitForSeconds (1);
		StartCoroutine (delayed_TextON_OFF ());
	}
}
