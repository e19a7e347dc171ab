using UnityEngine;

/// <summary>
/// Plays the HUD's sounds on its AudioSource; GamePlayHud finds it by the tag Sound.
/// </summary>
public class SoundManager : MonoBehaviour {
	// 0 click, 1 level win, 2 level fail.
	public AudioClip[] clips;

	public void PlaySound(int index){
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = clips [index];
		source.Play ();
	}
}
