/*
 * Plays a click or scream clip through one shared AudioSource, setting its clip before each Play
 * call.
 */
using UnityEngine;

public class ClickHandler : MonoBehaviour {

    public AudioSource audioSource;
    public AudioClip audioClip;
    public AudioClip Screaming;

    void Start()
    {
        audioSource.clip = audioClip;
        
        
    }

    public void clickSound()
    {
        // The clip is set again here because DeadSound_ may have left the source holding the
        // scream clip.
        audioSource.clip = audioClip;
        audioSource.Play();
        

    }
    public void DeadSound_()
    {
        audioSource.clip = Screaming;
        audioSource.Play();
    }
}
