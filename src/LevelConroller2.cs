/*
 * Sets up and ends a level. Start finds the player and the GamePlayHud. Levels 1 and 5 play a
 * 12-second cut scene before enabling the player, the "UI" object and the objective; other levels
 * place the player at PlayerPosition and show the objective at once. Each enemy death lowers task,
 * and when it reaches zero the complete dialog appears two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelConroller2 : MonoBehaviour {
	public Transform PlayerPosition;
	bool islevelWin;
	public GameObject CutScenecamera;
	public GameObject AfterCutScene;
	public GameObject PickingUp;
	GamePlayHud gp;
	public int task;
	public GameObject Player;
	GameObject UI;
	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag ("Player");
		gp = FindObjectOfType<GamePlayHud> ();
		// For levels 1 and 5, the object named "UI" replaces this one and is activated after the
		// cut scene.
		UI = GameObject.Find ("MakeGhost").gameObject;
         
		if (gp.selectedLevel == 1 || gp.selectedLevel == 5) {
			UI = GameObject.Find ("UI").gameObject;
			StartCoroutine (SwitchCutScene (12.0f));
		} else {
			Player.transform.position = PlayerPosition.position;
			gp.ShowObjective ();
		}
	}

	public IEnumerator SwitchCutScene(float time){
		yield return new WaitForSeconds (time);
		CutScenecamera.SetActive (false);
		AfterCutScene.SetActive (true);
		Player.SetActive (true);
		UI.SetActive (true);
		Player.transform.position = PlayerPosition.position;
		gp.ShowObjective ();
	}

	public void ShowLevelWin(){
		gp.ShowLevelCompleteDialog ();
		// On level 10, GamePlay is reloaded right after the complete dialog is started.
		if(gp.selectedLevel == 10) {
			UnityEngine.Application.LoadLevel ("GamePlay");
		}
	}

	public void ShowPickingUp(){
		PickingUp.SetActive (true);
	}

	public void showLevelFail(){
		gp.ShowFailedDialog ();

	}

	public void EnemyDead(){
		// task is the number of kills needed. For example, starting at 3, the third death brings
		// it to 0 and starts the win.
		task--;
		Debug.Log (task);
		if (task <= 0) {
			StartCoroutine (showlevelwin ());
		}
	}

	IEnumerator showlevelwin(){
		yield return new WaitForSeconds (2);
		// Later deaths can start this coroutine again; islevelWin makes sure the dialog is shown
		// only once.
		if (!islevelWin) {
			islevelWin = true;
			gp.ShowLevelCompleteDialog ();
		}
	}
}
