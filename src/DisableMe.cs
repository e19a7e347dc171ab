using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableMe : MonoBehaviour
{
public bool destroy = true;
public float time = 2;
	// Use this for initialization
	void Start ()
	{
		
	}

	private void OnEnable()
	{
		// Each enable starts a new countdown in scaled seconds; deactivation stops the running
		// one.
		StartCoroutine(Disable());
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	IEnumerator Disable()
	{
		yield return new WaitForSeconds(time);
		if (destroy) {
			Destroy (gameObject);
		} else {
			gameObject.SetActive (false);
		}
	}
}
