// The start: does the engine's part for a level, and no more. It loads the splash scene, then,
// past the menu (which holds none of this project's code), the GamePlay scene for the level given,
// and runs it at 60 frames a second, tapping as a player would, until the level ends.
// Usage: dotnet run --project example -- [level 1-10, default 1]
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// Host.Reset clears PlayerPrefs, so the level is saved only after it. It also sets loadedLevelName
// back to null, which the wait below depends on.
Host.Reset ();
// Saved as the menu would save the level picked.
PlayerPrefs.SetInt ("Selected_level", args.Length > 0 ? int.Parse (args [0]) : 1);
Scenes.Splash ();
// Runs frames until the splash asks for its next scene. Until then, loadedLevelName keeps the null
// that Reset gave it.
while (Application.loadedLevelName == null)
	Host.Frame ();
Say ($"splash: movie {Handheld.movie}, then the scene {Application.loadedLevelName}");

// Host.Load sets Time.time back to 0, so the 300 s limit below counts from this load.
Level l = Scenes.GamePlay ();
GamePlayHud hud = l.Hud;
Say ($"GamePlay, level {hud.selectedLevel}: {l.Controller.task} enemies to kill, player health {l.Player.currentHealth}");
// Keeps the camera's first state, so the frame that ends the cut scene is reported just once.
bool cutScene = l.Controller.CutScenecamera.activeSelf;
// lastTap starts at -99 so that the first check passes: at 0.02 s, 0.02 - (-99) is at least 7.
float health = l.Player.currentHealth, lastTap = -99;
// Holds the last whole second checked, so health is compared at most once a second.
int second = 0;
HomingMissile_Launcher rocket = null;
// One flag per enemy, in the same order as l.Enemies. A flag is set once that enemy's death has
// been reported.
var dead = new bool [l.Enemies.Length];
// Each frame adds 1/60 s times timeScale to Time.time, so at scale 1 the limit is 18000 frames.
// The loop also ends as soon as either result dialog shows.
while (Time.time < 300 && !hud.LevelComplete.activeSelf && !hud.LevelFail.activeSelf) {
	Host.Frame ();
	if (cutScene && !l.Controller.CutScenecamera.activeSelf) {
		cutScene = false;
		Say ($"cut scene over: player placed at {l.Player.transform.position}");
	}
	if (hud.Objectivedialog.activeSelf) {
		Say ($"objective ({hud.MaxTIme} s): {hud.Objective.text}");
		hud.CloseObjectiveDialog (); // a tap on its close button
	}
	// The cast truncates: at 1.02 s it gives 1, which is greater than 0, so second becomes 1 and
	// health is compared.
	if ((int)Time.time > second) {
		second = (int)Time.time;
		if (l.Player.currentHealth != health)
			Say ($"player health {health = l.Player.currentHealth}, {hud.MinTime:0} s left");
	}
	// Only a live copy is found. The Rocket prefab is not active in the hierarchy, so
	// FindObjectOfType passes over it.
	var flying = Object.FindObjectOfType<HomingMissile_Launcher> ();
	// Comparing with rocket reports each copy once. A destroyed copy compares equal to null and is
	// skipped.
	if (flying != null && flying != rocket && flying.closestTarget != null)
		Say ($"rocket flies at {(rocket = flying).closestTarget.name}");
	// The assignment inside the condition records the death, so each enemy's message appears only
	// on the frame it is first seen dead.
	for (int i = 0; i < dead.Length; i++)
		if (!dead [i] && (dead [i] = l.Enemies [i].isDead))
			Say ($"{l.Enemies [i].gameObject.name} dies; enemies left to kill: {l.Controller.task}");
	// Taps only while the HUD is in cut scene mode and some enemy is still alive, at most once
	// every 7 s of game time.
	if (hud.IsCutScene && dead.Contains (false) && Time.time - lastTap >= 7) {
		lastTap = Time.time;
		Say ("launcher button tapped");
		l.Launcher.rocketLauncher_Clicked ();
	}
}
// Both dialogs are checked on their own. If the time limit ended the loop, neither line prints.
if (hud.LevelComplete.activeSelf)
	Say ($"win dialog, sound {l.Sound.GetComponent<AudioSource> ().clip.name}; unlocked up to level {PlayerPrefs.GetInt ("unlockLevel", 1)}");
if (hud.LevelFail.activeSelf)
	Say ($"fail dialog, sound {l.Sound.GetComponent<AudioSource> ().clip.name}");
Say ($"ads shown: AdMob {l.Admob.shown}, Unity Ads {l.Ads.shown}");

// Prefixes the game time, padded to six characters: 12.5 prints as " 12.50 s  ".
static void Say (string text) => System.Console.WriteLine ($"{Time.time,6:0.00} s  {text}");

/// <summary>What a caller needs to reach in the GamePlay scene.</summary>
public class Level
{
	public GamePlayHud Hud;
	public LevelConroller2 Controller;
	public SoundManager Sound;
	public AdmobManager Admob;
	public UnityAds Ads;
	public vThirdPersonController Player;
	/// <summary>
	/// Filled in build order, so index 0 is Enemy 1, and the dead array in the loop above follows
	/// it.
	/// </summary>
	public HealthManager[] Enemies;
	public LauncherMechanics_Handler Launcher;
	public HitHint1 Hint1;
	public HitHint2 Hint2;
}

/// <summary>The scenes, built and wired as the engine would load them.</summary>
public static class Scenes
{
	/// <summary>
	/// The splash scene is one object holding GameSplash and the movie name. Host.Load wakes it
	/// once it is built.
	/// </summary>
	public static void Splash () => Host.Load (() => Make ("Splash").AddComponent<GameSplash> ().videoName = "intro.mp4");

	/// <summary>The GamePlay scene for the level saved as Selected_level.</summary>
	public static Level GamePlay () {
		// Made outside the lambda so the fields set during Load are still there when it is
		// returned.
		var l = new Level ();
		// While build runs, AddComponent wakes nothing. Awake and OnEnable run only after every
		// field below is set, so the order of these assignments does not matter to them.
		Host.Load (() => {
			var ui = Make ("UI");
			var hud = l.Hud = Make ("HUD", ui.transform).AddComponent<GamePlayHud> ();
			hud.UI = ui;
			hud.aS = hud.gameObject.AddComponent<AudioSource> ();
			hud.GameplayMusic = Make ("GameplayMusic", hud.transform);
			hud.aS2 = hud.GameplayMusic.AddComponent<AudioSource> ();
			// The dialogs start inactive; the run loop watches their activeSelf.
			hud.PauseDialog = Make ("PauseDialog", hud.transform, active: false);
			hud.LevelComplete = Make ("LevelComplete", hud.transform, active: false);
			hud.LevelFail = Make ("LevelFail", hud.transform, active: false);
			hud.rateUs = Make ("RateUs", hud.transform, active: false);
			hud.Objectivedialog = Make ("Objectivedialog", hud.transform, active: false);
			hud.Objective = Make ("Objective", hud.Objectivedialog.transform).AddComponent<Text> ();
			hud.TimerFiller = Make ("TimerFiller", hud.transform).AddComponent<Image> ();
			Make ("MakeGhost");
			l.Sound = Make ("SoundManager", tag: "Sound").AddComponent<SoundManager> ();
			l.Sound.gameObject.AddComponent<AudioSource> ();
			// Clip names are printed with the result, so each name must match its slot.
			l.Sound.clips = new [] { new AudioClip ("click"), new AudioClip ("win"), new AudioClip ("fail") };
			l.Admob = Make ("AdmobManager").AddComponent<AdmobManager> ();
			l.Ads = Make ("UnityAds").AddComponent<UnityAds> ();

			var lc = l.Controller = Make ("LevelController").AddComponent<LevelConroller2> ();
			lc.PlayerPosition = Make ("PlayerPosition").transform;
			lc.CutScenecamera = Make ("CutSceneCamera");
			lc.AfterCutScene = Make ("AfterCutScene", active: false);
			lc.PickingUp = Make ("PickingUpHint", active: false);

			// The player waits away from the enemies until the level places it.
			var player = Make ("Player", z: -50, tag: "Player");
			// This collider keeps the default 0.5 radius.
			player.AddComponent<Collider> ();
			l.Player = player.AddComponent<vThirdPersonController> ();
			l.Player.currentHealth = 1000;
			// As the player's child, the launcher moves with the player.
			var launcher = l.Launcher = Make ("Launcher", player.transform, tag: "Launcher").AddComponent<LauncherMechanics_Handler> ();
			launcher.fireRocket = launcher.gameObject.AddComponent<AudioSource> ();
			// One unit ahead of the launcher, along the launcher's own facing.
			launcher.rocketSpawn_Point = Make ("RocketSpawnPoint", launcher.transform, z: 1);
			launcher.Player = player.GetComponent<Collider> ();
			// A prefab stays out of the live scene. Instantiate gives active copies, which are
			// then woken.
			var rocket = launcher.rocket = Host.Prefab (Make ("Rocket"));
			rocket.AddComponent<Collider> ().radius = 0.2f;
			var missile = rocket.AddComponent<HomingMissile_Launcher> ();
			missile.explosion = Effect ("Explosion");
			missile.explosiveDamage = Effect ("ExplosiveDamage");

			var spoil = Host.Prefab (Make ("Spoil"));
			spoil.AddComponent<HitParticles_Enabler> ();
			// The enemies stand at (0, 0, 8) and (6, 0, 16), so Enemy 1 is 58 units from the
			// waiting player.
			l.Enemies = new [] { Enemy ("Enemy 1", 0, 8, spoil), Enemy ("Enemy 2", 6, 16, spoil) };
			// task starts at the enemy count, 2 here.
			lc.task = l.Enemies.Length;

			(l.Hint1 = Make ("HitHint1", x: 20).AddComponent<HitHint1> ()).LC = lc;
			(l.Hint2 = Make ("HitHint2", x: -20).AddComponent<HitHint2> ()).LC = lc;
			// One chained assignment marks both colliders as triggers. Touching either hint then
			// sends OnTriggerEnter, not OnCollisionEnter.
			l.Hint1.gameObject.AddComponent<Collider> ().isTrigger = l.Hint2.gameObject.AddComponent<Collider> ().isTrigger = true;
		});
		return l;
	}

	static GameObject Effect (string name) {
		var effect = Host.Prefab (Make (name));
		effect.AddComponent<DisableMe> ();
		return effect;
	}

	// Children as the enemy prefab holds them: the marker first, the gun fourth.
	static HealthManager Enemy (string name, float x, float z, GameObject spoil) {
		var enemy = Make (name, x: x, z: z, tag: "Enemy");
		// Children are indexed in the order made: Marker 0, SpoilPosition 1, MuzzleFlash 2, Gun 3,
		// HealthBar 4. Making a new child earlier shifts these indexes.
		Make ("Marker", enemy.transform, active: false);
		var spoilPosition = Make ("SpoilPosition", enemy.transform);
		var flash = Make ("MuzzleFlash", enemy.transform, z: 1);
		var gun = Make ("Gun", enemy.transform, z: 0.5f);
		// Radius 1 makes the enemy's sphere larger than the player's 0.5.
		enemy.AddComponent<Collider> ().radius = 1;
		enemy.AddComponent<Animation> ();
		enemy.AddComponent<NavMeshAgent> ();
		enemy.AddComponent<AudioSource> ();
		var health = enemy.AddComponent<HealthManager> ();
		health.totalHealth = 100;
		health.spoilPosition = spoilPosition.transform;
		health.spoil_pref = spoil;
		health.HealthFiller = Make ("HealthBar", enemy.transform).AddComponent<Image> ();
		var ai = enemy.AddComponent<EnemyShooting_AI> ();
		ai.muzzleFlash = flash;
		flash.AddComponent<MeshRenderer> ();
		ai.bulletTracer = Make ("BulletTracer", gun.transform);
		ai.bulletTracer.AddComponent<ParticleSystem> ();
		ai.rayCast_Origin = Make ("RaycastOrigin", gun.transform);
		// Each hit takes 1 from the player's currentHealth, which starts at 1000.
		ai.hitdamage = new vDamage { damageValue = 1 };
		ai.rotationtime = 5;
		ai.speed = 2;
		return health;
	}

	static GameObject Make (string name, Transform parent = null, float x = 0, float z = 0, string tag = "Untagged", bool active = true) {
		var go = new GameObject (name) { tag = tag };
		// SetParent keeps the new object's world origin, so the next line must set localPosition
		// after it for x and z to be relative to the parent.
		go.transform.SetParent (parent);
		go.transform.localPosition = new Vector3 (x, 0, z);
		// While loading, SetActive(false) only stops coroutines, and SetActive(true) on an object
		// that is already active does nothing.
		go.SetActive (active);
		return go;
	}
}
