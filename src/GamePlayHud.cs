/*
 * Runs the gameplay HUD for one level. It reads the selected and unlocked level from PlayerPrefs,
 * sets the level time and objective text, counts the timer down after the objective dialog closes,
 * and shows the complete or fail panel. Both end paths alternate between an AdMob interstitial and
 * a Unity Ads video using an "ads" counter in PlayerPrefs, then wait, play a sound and show their
 * panel. Finishing the highest unlocked level unlocks the next one. Button handlers play click
 * sound 0 through the object tagged "Sound", then change Time.timeScale or load a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using UnityEngine.Advertisements;
public class GamePlayHud : MonoBehaviour {
	int SelectedLevel;
	public GameObject PauseDialog;

	public GameObject LevelComplete;
	public GameObject LevelFail;
	public GameObject rateUs;
	public GameObject Objectivedialog;
	public Text Objective;
	bool isLevelComplete;
	GameObject SoundManager;
	public GameObject GameplayMusic;
	public AudioSource aS;
	public AudioSource aS2;
	public int selectedLevel;
	public int unlockedLevel;
	public Image TimerFiller;
	public float MaxTIme;
	public float MinTime;

	bool isLevelfail;
	public bool IsCutScene;
	public GameObject UI;
	int managerCount;
	// Use this for initialization
	void Awake(){
		aS.Stop ();
		selectedLevel = PlayerPrefs.GetInt ("Selected_level", 1);
		unlockedLevel = PlayerPrefs.GetInt ("unlockLevel", 1);
		// Resets time scale because the fail dialog freezes it at 0, and a scene reload would
		// otherwise start frozen.
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// MinTime starts equal to MaxTIme so the timer bar starts full. Levels outside 1 to 10 keep
	/// their inspector times and show no dialog.
	/// </summary>
	public void ShowObjective(){
		if (selectedLevel == 1) {
			MaxTIme = 100;
			MinTime = 100;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl1;
		}else if(selectedLevel == 2) {
			MaxTIme = 240;
			MinTime = 240;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl2;
		}
		else if(selectedLevel == 3) {
			MaxTIme = 120;
			MinTime = 120;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl3;
		}
		else if(selectedLevel == 4) {
			MaxTIme = 120;
			MinTime = 120;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl4;
		}
		else if(selectedLevel == 5) {
			MaxTIme = 240;
			MinTime = 240;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl5;
		}
		else if(selectedLevel == 6) {
			MaxTIme = 180;
			MinTime = 180;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl6;
		}
		else if(selectedLevel == 7) {
			MaxTIme = 240;
			MinTime = 240;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl7;
		}
		else if(selectedLevel == 8) {
			MaxTIme = 120;
			MinTime = 120;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl8;
		}
		else if(selectedLevel == 9) {
			MaxTIme = 240;
			MinTime = 240;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl9;
		}
		else if(selectedLevel == 10) {
			MaxTIme = 240;
			MinTime = 240;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl10;
		}
	}
	public void CloseObjectiveDialog(){
		if (SoundManager == null) {
			SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		}
		SoundManager.GetComponent<SoundManager> ().PlaySound (0); 
		// Setting IsCutScene starts the countdown in Update.
		IsCutScene = true;
		Time.timeScale = 1.0f;
		Objectivedialog.SetActive (false);
	}

	void Start () {
		FindObjectOfType<AdmobManager> ().RequestInterstitial ();
		// managerCount is an instance field that starts at zero, so each HUD instance logs a count
		// of 1.
		managerCount++;
		SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		Debug.Log ("Count of manager is: " + managerCount);

		if (Constant.GetMusicStatus ()) {
		}

	}

	void Update () {
		// The level timer runs from the closed objective until the level ends; at zero the level
		// fails, once, since ShowFailedDialog sets isLevelfail.
		if (IsCutScene && !isLevelfail) {
			MinTime -= Time.deltaTime;
			// For example, with MaxTIme 120 and 30 seconds left, the bar is filled to 0.25.
			TimerFiller.fillAmount = MinTime / MaxTIme;
			if (MinTime <= 0) {
				ShowFailedDialog ();
			}
		}
	}

	public void ShowLevelCompleteDialog(){
		// Completion also sets isLevelfail so the countdown stops and a later timeout cannot fail
		// a level that is already won.
		isLevelfail = true;
		StartCoroutine (ShowLevelComplete ());
	}

	IEnumerator ShowLevelComplete(){
		aS2.Stop ();
		// The counter starts at 1 and rises after every end dialog, so odd values show AdMob and
		// even values show a Unity Ads video: 1 gives AdMob, 2 gives Unity Ads, 3 gives AdMob.
		if (PlayerPrefs.GetInt ("ads", 1) % 2 == 1) {
			FindObjectOfType<AdmobManager> ().ShowInterstitial ();
			PlayerPrefs.SetInt ("ads", PlayerPrefs.GetInt ("ads", 1) + 1);
		} else {
			GameObject.Find ("UnityAds").GetComponent<UnityAds> ().ShowAd ("video");
			PlayerPrefs.SetInt ("ads", PlayerPrefs.GetInt ("ads", 1) + 1);
		}

		yield return new WaitForSeconds (1.0f);
		SoundManager.GetComponent<SoundManager> ().PlaySound (1); 
		if (selectedLevel == 2 && !Constant.GetRateUsStatus ()) {
			rateUs.SetActive (true);
		}
		LevelComplete.SetActive (true);
		// Unlocks only when the level just won is the highest unlocked one. For example, selected
		// 3 with unlock 3 becomes unlock 4, while replaying level 2 changes nothing.
		if (PlayerPrefs.GetInt ("Selected_level", 1) == PlayerPrefs.GetInt ("unlockLevel", 1)) {
			PlayerPrefs.SetInt ("unlockLevel", PlayerPrefs.GetInt ("unlockLevel", 1) + 1);
			unlockedLevel = PlayerPrefs.GetInt ("unlockLevel", 1);
		}
	}

	


	public void ShowFailedDialog(){
		isLevelfail = true;
		StartCoroutine (ShowDialog ());
	}
	IEnumerator ShowDialog(){
		aS2.Stop ();
		if (PlayerPrefs.GetInt ("ads", 1) % 2 == 1) {
			FindObjectOfType<AdmobManager> ().ShowInterstitial ();
			PlayerPrefs.SetInt ("ads", PlayerPrefs.GetInt ("ads", 1) + 1);
		} else {
			GameObject.Find ("UnityAds").GetComponent<UnityAds> ().ShowAd ("video");
			PlayerPrefs.SetInt ("ads", PlayerPrefs.GetInt ("ads", 1) + 1);
		}
		// WaitForSeconds uses scaled time, so the panel appears after two game seconds and then
		// timeScale 0 freezes play behind it.
		yield return new WaitForSeconds (2);
		SoundManager.GetComponent<SoundManager> ().PlaySound (2); 
		LevelFail.SetActive (true);
		Time.timeScale = 0.0f;
	}

	public void OnRestartPressed(){
		if (SoundManager == null) {
			SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		}
		SoundManager.GetComponent<SoundManager> ().PlaySound (0); 
		Constant.PayerCurrentXP = 0;
		Time.timeScale = 1;
		PauseDialog.SetActive (false);
		Application.LoadLevel ("GamePlay");
		Debug.Log ("adfad");
	}

	public void OnHomePressed(){
		if (SoundManager == null) {
			SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		}
		SoundManager.GetComponent<SoundManager> ().PlaySound (0); 
		FindObjectOfType<AdmobManager> ().ShowInterstitial ();
		Time.timeScale = 1;
		PauseDialog.SetActive (false);
		Application.LoadLevel ("main_menu");
	}

	public void OnNextPressed(){
		if (SoundManager == null) {
			SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		}

		SoundManager.GetComponent<SoundManager> ().PlaySound (0); 
		// On the last level, Next returns to the main menu instead of advancing.
		if (selectedLevel == Constant.totalEpisodeLevel) {
			Application.LoadLevel ("main_menu");
			return;
		}
		Constant.Isnext = true;
		Time.timeScale = 1;
		// Raises Selected_level before reloading, so the new scene's Awake reads the next level.
		PlayerPrefs.SetInt ("Selected_level", PlayerPrefs.GetInt ("Selected_level", 1) + 1);
		Application.LoadLevel ("GamePlay");

	}

	public void OnPausePressed(){

		SoundManager.GetComponent<SoundManager> ().PlaySound (0); 
		GameObject.Find ("UnityAds").GetComponent<UnityAds> ().ShowAd ("video");
		// At 0.0001, one real second advances game time by only 0.0001 seconds, so play is nearly
		// frozen while paused.
		Time.timeScale = 0.0001f;
		PauseDialog.SetActive (true);

	}
	public void OnResumePressed(){

		SoundManager.GetComponent<SoundManager> ().PlaySound (0); 
		Time.timeScale = 1;
		PauseDialog.SetActive (false);

	}

	public void OnBackPressed(){
	}

	public void RateUs(){
		SoundManager.GetComponent<SoundManager> ().PlaySound (0); 
		rateUs.SetActive (false);
		// Both rating buttons mark the status as done, which keeps the level-2 prompt in
		// ShowLevelComplete from appearing again.
		Constant.SetRateUsStatus (true);
		// Opens the store listing for Constant.Package_Name through the market scheme.
		Application.OpenURL ("market://details?id=" + Constant.Package_Name);

	}

	public void RateUsLater(){
		SoundManager.GetComponent<SoundManager> ().PlaySound (0); 
		rateUs.SetActive (false);
		Constant.SetRateUsStatus (true);
	}

}
