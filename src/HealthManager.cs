/*
 * Tracks hit points for the player or an enemy. applyDamage lowers totalHealth, refreshes the fill
 * bar, spawns spoil_pref at spoilPosition and switches enemies to chasing. The first time health
 * reaches zero, die plays the "dead" animation, sets isDead, reports enemy deaths to
 * LevelConroller2 and destroys non-player objects four seconds later. explosionDamage allows one
 * explosion hit per three seconds. LateUpdate fades the damage image in while applyingDamage and
 * damageDelay are both set, and clears and hides it when both are off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HealthManager : MonoBehaviour {
	public float totalHealth;
	public AudioClip dieSound;
	public bool once;
	public bool explosionDamageOnce;
	public bool applyingDamage;
	public bool damageDelay;
	public bool isPlayer;
	public bool isDead;
	public bool onceDead;
	public bool onceFail;
	public GameObject damageImage;
	public Transform spoilPosition;
	public GameObject spoil_pref;
	float maxHealth;
	public Image HealthFiller;
	public GameObject player;
	bool oneLoop;
	// Use this for initialization
	void Awake () {
		// Stores the starting health before any damage; it is the denominator for the fill bar.
		maxHealth = totalHealth;
	}

	void LateUpdate () {
		if (damageImage != null &&applyingDamage&& damageDelay) {
			// Adds 0.001 alpha per frame, about 0.06 per second at 60 fps.
			damageImage.GetComponent<UnityEngine.UI.Image> ().color = new Color (damageImage.GetComponent<UnityEngine.UI.Image> ().color.r, damageImage.GetComponent<UnityEngine.UI.Image> ().color.g, damageImage.GetComponent<UnityEngine.UI.Image> ().color.b, damageImage.GetComponent<UnityEngine.UI.Image> ().color.a + 0.001f);
		} else if (damageImage != null && !applyingDamage && !damageDelay) {
			StopCoroutine ("delayed_Damage");
			damageImage.GetComponent<UnityEngine.UI.Image> ().color = new Color (damageImage.GetComponent<UnityEngine.UI.Image> ().color.r, damageImage.GetComponent<UnityEngine.UI.Image> ().color.g, damageImage.GetComponent<UnityEngine.UI.Image> ().color.b, 0);
			damageImage.SetActive (false);
		}
	}

	/// <summary>
	/// While applyingDamage is on, holds damageDelay true for two seconds, clears it, and starts
	/// itself again.
	/// </summary>
	IEnumerator delayed_Damage(){
		if (applyingDamage) {
			damageDelay = true;
			yield return new WaitForSeconds(2);
			damageDelay = false;
			StartCoroutine (delayed_Damage());
		} else {
			damageDelay = false;
			yield return new WaitForSeconds(0.01f);

		}
	}

	public void UpdateHealth(){
		if (HealthFiller != null) {
			// For example, 40 of 100 health left fills the bar to 0.4.
			HealthFiller.fillAmount = totalHealth / maxHealth;
		}
	}

	public void applyDamage(float damageAmount){
		// Damage can take health below zero: 20 health hit for 50 leaves -30, which still triggers
		// the death check.
		if (totalHealth > 0) {
			totalHealth -= damageAmount;
			UpdateHealth ();
            Instantiate(spoil_pref, spoilPosition.position, Quaternion.identity);
            // Enemies start chasing; the player has no EnemyShooting_AI.
            if (this.gameObject.GetComponent <EnemyShooting_AI>() != null) {
                this.gameObject.GetComponent <EnemyShooting_AI>().petroling = true;
            }
		}
		// onceDead makes die run only once, however many hits arrive after zero.
		if (totalHealth <= 0 && !onceDead) {
			onceDead = true;
			die ();
            GetComponent<AudioSource>().Stop();
		}
	}

	void die(){
		// With an Animation component, the player's fail path runs here and sets onceFail, so the
		// block after this one skips it.
		if (GetComponent<Animation> () !=null && !GetComponent<Animation> ().IsPlaying ("dead")){
			GetComponent<Animation> ().Play ("dead");
			if (this.gameObject.CompareTag ("Player") && !onceFail) {
				onceFail = true;
				isDead = true;
				StartCoroutine (ShowLevelfailDialog ());
			}
			if (!this.gameObject.CompareTag ("Player")) {
				isDead = true;
			}
		}
		// Covers a player without an Animation component, or one already playing "dead".
		if (this.gameObject.CompareTag ("Player") && !onceFail) {
			onceFail = true;
			isDead = true;
			StartCoroutine (ShowLevelfailDialog ());
		}
		// The level counts each enemy death once; onceDead keeps die from running again.
		if (!this.gameObject.CompareTag ("Player")) {
			FindObjectOfType<LevelConroller2> ().EnemyDead ();
		}
		StartCoroutine (delayedDestroy ());
	}

	IEnumerator ShowLevelfailDialog(){
		yield return new WaitForSeconds(1);
	}
	
	

	public void explosionDamage(float damageAmount){
		// For example, a blast at 0 s applies, one at 2 s is ignored, and one at 3.1 s applies
		// again.
		if (!explosionDamageOnce) {
			explosionDamageOnce = true;
			applyDamage (damageAmount);
			StartCoroutine (delayedExplosion_Disabler ());
		}
	}
	IEnumerator delayedExplosion_Disabler(){
		yield return new WaitForSeconds (3);
		explosionDamageOnce = false;
	}
	IEnumerator delayedDestroy(){
		yield return new WaitForSeconds(4);
		// The player is never destroyed here; only objects with isPlayer unset are removed.
		if (!isPlayer) {
			applyingDamage = false;
			Destroy (this.gameObject);
		}
	}

}
