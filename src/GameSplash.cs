/*
 * Starts the named full-screen movie, which any input cancels, then loads the Main_Menu scene
 * after a 0.01-second coroutine wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameSplash : MonoBehaviour {

	public string videoName;

	// Use this for initialization
	void Start () {
		if (videoName != null) {
			Handheld.PlayFullScreenMovie (videoName, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		StartCoroutine (showSplash ());
	}

	IEnumerator showSplash(){
		yield return new WaitForSeconds (0.01f);
		SceneManager.LoadScene ("Main_Menu");
	}
}
