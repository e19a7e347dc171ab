/*
 * Tests small gameplay and UI components in isolation. Each test loads a scene built by a lambda
 * that adds bare GameObjects and components, advances time with Host.Frame or Host.Run, and then
 * checks the component's visible effects. The constructor resets the host for every test. The
 * assembly attribute makes tests run one at a time, because they share scene and clock state.
 * Saved settings are checked through the Constant accessors, and scene changes through
 * Application.loadedLevelName.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class ComponentTests
{
	public ComponentTests () => Host.Reset ();

	[Fact]
	public void SplashPlaysANamedMovieThenLoadsTheMenu () {
		// The movie name must reach Handheld on the first frame while no level is loaded yet.
		// Main_Menu loads one frame later.
		Host.Load (() => new GameObject ().AddComponent<GameSplash> ().videoName = "intro.mp4");
		Host.Frame ();
		Assert.Equal ("intro.mp4", Handheld.movie);
		Assert.Null (Application.loadedLevelName);
		Host.Frame ();
		Assert.Equal ("Main_Menu", Application.loadedLevelName);

		// Without a videoName no movie plays, yet the menu still loads within 0.1 s.
		Host.Reset ();
		Host.Load (() => new GameObject ().AddComponent<GameSplash> ());
		Host.Run (0.1f);
		Assert.Null (Handheld.movie);
		Assert.Equal ("Main_Menu", Application.loadedLevelName);
	}

	[Theory, InlineData (true), InlineData (false)]
	public void FadeInClearsTheOverlayThenDestroysOrHidesIt (bool destroy) {
		Image image = null;
		Host.Load (() => {
			var overlay = new GameObject ();
			image = overlay.AddComponent<Image> ();
			overlay.AddComponent<BrightUp> ().isDestroyed = destroy;
		});
		Host.Frame ();
		Assert.Equal (1, image.color.a);
		// After 101/60 s the alpha must be down to 2.5/255 while the overlay is still enabled and
		// present, so the fade has not ended yet.
		Host.Run (101 / 60f);
		Assert.Equal (2.5f / 255, image.color.a, 5);
		Assert.True (image.enabled && image.gameObject != null);
		// On the next frame, isDestroyed picks the ending. True destroys the object; false keeps
		// it but disables the Image.
		Host.Frame ();
		Assert.Equal (destroy, image.gameObject == null);
		Assert.Equal (destroy, image.enabled);
	}

	[Theory, InlineData (1f), InlineData (0f)]
	public void ButtonTurnsOnceInTwoSecondsThenResets (float timeScale) {
		// The theory runs with timeScale 1 and 0, so the turn must proceed even when game time is
		// stopped.
		Time.timeScale = timeScale;
		ButtonAnimation button = null;
		Host.Load (() => button = new GameObject ().AddComponent<ButtonAnimation> ());
		Host.Run (1);
		// Halfway through the two-second turn, the z angle is 180.
		Assert.Equal (180, button.transform.rotation.eulerAngles.z, 1);
		// Past 2 s the rotation is back at identity and the iTween component is gone, ready for
		// the next turn.
		Host.Run (1.05f);
		Assert.Equal (Quaternion.identity, button.transform.rotation);
		Assert.Null (button.GetComponent<iTween> ());
	}

	[Fact]
	public void ClickAndScreamShareOneAudioSource () {
		AudioClip click = new AudioClip ("click"), scream = new AudioClip ("scream");
		ClickHandler handler = null;
		Host.Load (() => {
			var go = new GameObject ();
			handler = go.AddComponent<ClickHandler> ();
			handler.audioSource = go.AddComponent<AudioSource> ();
			handler.audioClip = click;
			handler.Screaming = scream;
		});
		Host.Frame ();
		Assert.Same (click, handler.audioSource.clip);
		// DeadSound_ swaps the shared source's clip to the scream and plays it, and clickSound
		// swaps it back. Whichever was called last owns the source.
		handler.DeadSound_ ();
		Assert.Same (scream, handler.audioSource.clip);
		Assert.True (handler.audioSource.isPlaying);
		handler.clickSound ();
		Assert.Same (click, handler.audioSource.clip);
	}

	[Fact]
	public void EachSavedSettingReadsFalseUntilItsOwnSetterRuns () {
		var settings = new (Action<bool> set, Func<bool> get)[] {
			(Constant.SetPuppiesAdult, Constant.GetPuppiesAdult), (Constant.SetFriend1Status, Constant.Getfriend1Status),
			(Constant.SetFriend2Status, Constant.Getfriend2Status), (Constant.SetWifeStatus, Constant.GetWifeStatus),
			(Constant.SetMusicStatus, Constant.GetMusicStatus), (Constant.SetSoundStatus, Constant.GetSoundStatus),
			(Constant.SetRateUsStatus, Constant.GetRateUsStatus),
		};
		// After setting flags 0 to i, exactly those read true and every later one still reads
		// false. This shows that no two settings share storage.
		for (int i = 0; i < settings.Length; i++) {
			settings [i].set (true);
			for (int j = 0; j < settings.Length; j++)
				Assert.Equal (j <= i, settings [j].get ());
		}
		// A false write must read back as false, not merely as the unset default.
		settings [0].set (false);
		Assert.False (settings [0].get ());
	}

	[Fact]
	public void LadyEnteringTheCutSceneTriggerFallsOneSecondLater () {
		Animation lady = null;
		Host.Load (() => {
			var trigger = new GameObject ();
			trigger.AddComponent<Collider> ().isTrigger = true;
			trigger.AddComponent<CutSceneCollision> ();
			lady = new GameObject { tag = "lady" }.AddComponent<Animation> ();
			lady.gameObject.AddComponent<Collider> ();
			// The lady starts 5 units away, so she is outside the trigger during the first frame.
			lady.transform.position = new Vector3 (0, 0, 5);
		});
		Host.Frame ();
		// Entering the trigger starts a one-second delay: nothing plays at 0.9 s, and falling is
		// playing by 1.1 s.
		lady.transform.position = Vector3.zero;
		Host.Run (0.9f);
		Assert.Null (lady.playing);
		Host.Run (0.2f);
		Assert.True (lady.IsPlaying ("falling"));
	}

	[Theory, InlineData (true), InlineData (false)]
	public void AutoOffCountsFromEachEnable (bool destroy) {
		DisableMe me = null;
		Host.Load (() => {
			me = new GameObject ().AddComponent<DisableMe> ();
			me.destroy = destroy;
			// time is the delay, in seconds, before the object turns off.
			me.time = 1;
		});
		Host.Run (0.9f);
		Assert.True (me.gameObject.activeSelf);
		Host.Run (0.2f);
		// destroy picks between destroying the object and only deactivating it.
		Assert.Equal (destroy, me.gameObject == null);
		if (!destroy) {
			Assert.False (me.gameObject.activeSelf);
			// Re-enabling restarts the countdown, so the object stays on for another 0.9 s and is
			// off by 1.1 s.
			me.gameObject.SetActive (true);
			Host.Run (0.9f);
			Assert.True (me.gameObject.activeSelf);
			Host.Run (0.2f);
			Assert.False (me.gameObject.activeSelf);
		}
	}

	[Fact]
	public void FightTutorialAnimatesTwoSecondsThenIsSavedAndHiddenLater () {
		Animator kick = null, punch = null;
		GameObject player = null;
		Host.Load (() => {
			var tutorial = new GameObject ().AddComponent<Fight_Tutorial> ();
			tutorial.gameObject.AddComponent<Collider> ().isTrigger = true;
			kick = (tutorial.kick = new GameObject ()).AddComponent<Animator> ();
			punch = (tutorial.puch = new GameObject ()).AddComponent<Animator> ();
			// Both animators start disabled, so finding them enabled shows that the player reached
			// the trigger.
			kick.enabled = punch.enabled = false;
			player = new GameObject { tag = "Player" };
			player.transform.position = new Vector3 (0, 0, 5);
			// The collider sits on a child: the tutorial checks the root's tag.
			var body = new GameObject ();
			body.transform.SetParent (player.transform);
			body.AddComponent<Collider> ();
		});
		Host.Frame ();
		// The player enters the trigger by moving in on a later frame.
		player.transform.position = Vector3.zero;
		Host.Frame ();
		Assert.True (kick.enabled && punch.enabled);
		// Nothing is saved on entry. After 2 s the animators stop and Tutorial_Done becomes 1.
		Assert.Equal (0, PlayerPrefs.GetInt ("Tutorial_Done"));
		Host.Run (2);
		Assert.False (kick.enabled || punch.enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("Tutorial_Done"));

		Fight_Tutorial later = null;
		// A tutorial loaded after Tutorial_Done is set must hide its own object on its first
		// frame.
		Host.Load (() => later = new GameObject ().AddComponent<Fight_Tutorial> ());
		Host.Frame ();
		Assert.False (later.gameObject.activeSelf);
	}

	[Fact]
	public void SparksAreRemovedTwoSecondsAfterTheySpawn () {
		GameObject sparks = null;
		Host.Load (() => (sparks = new GameObject ()).AddComponent<HitParticles_Enabler> ());
		// The sparks must still exist at 1.9 s after load and be gone by 2.1 s.
		Host.Run (1.9f);
		Assert.True (sparks != null);
		Host.Run (0.2f);
		Assert.True (sparks == null);
	}
}
