/*
 * Checks enemy combat, damage and the rocket launcher against a freshly built GamePlay level. Time
 * moves only through Host.Run and Host.Frame, so each assertion reflects a known span of simulated
 * seconds. The constructor stores level 2 in PlayerPrefs before building the scene, so every test
 * starts from the same two-enemy layout. Tests move enemies or the player directly, then read AI,
 * health and spawned-object state. Helpers fetch an enemy's shooting AI by list index and find
 * instantiated prefabs by name.
 */
using UnityEngine;
using Xunit;

// Level 2 of the example's GamePlay scene: no cut scene, the player placed at the origin at once,
// Enemy 1 at (0, 0, 8) and Enemy 2 at (6, 0, 16).
public class CombatTests
{
	/// <summary>
	/// Built anew for every test, because xUnit creates one class instance per test method.
	/// </summary>
	readonly Level l;

	public CombatTests () {
		// Runs first, so the level selection and the scene build below start from a reset host.
		Host.Reset ();
		PlayerPrefs.SetInt ("Selected_level", 2);
		l = Scenes.GamePlay ();
	}

	EnemyShooting_AI Ai (int i) => l.Enemies [i].GetComponent<EnemyShooting_AI> ();

	/// <summary>
	/// Instantiated copies carry the prefab name plus "(Clone)". This returns the first spawned
	/// instance, or null while none exists.
	/// </summary>
	static GameObject Spawned (string name) => GameObject.Find (name + "(Clone)");

	[Fact]
	public void EnemyChasesFiresUnlessBlockedAndStopsWhenThePlayerIsDead () {
		// Moves the first enemy far away, so only the second one can detect, shoot or hurt the
		// player in this test.
		l.Enemies [0].transform.position = new Vector3 (100, 0, 0);
		var ai = Ai (1);
		ai.transform.position = new Vector3 (0, 0, 15); // facing away from the player
		// After one second the enemy must face the player at the origin, meaning its forward has a
		// dot product below -0.9 with +z. It must also have walked at least half a unit closer and
		// not fired yet.
		Host.Run (1);
		Assert.True (Vector3.Dot (ai.transform.rotation * Vector3.forward, Vector3.forward) < -0.9f);
		Assert.True (ai.transform.position.z < 14.5f);
		Assert.True (ai.anim.IsPlaying ("walk"));
		Assert.Equal (1000, l.Player.currentHealth);

		// Three more seconds let the enemy detect the player and fire. Sound, shooting animation,
		// particle emission and muzzle flash must all be on together, and health must have
		// dropped.
		Host.Run (3);
		Assert.True (ai.detected);
		Assert.True (ai.GetComponent<AudioSource> ().isPlaying && ai.anim.IsPlaying ("shooting"));
		Assert.True (ai.pst.emission.enabled && ai.muzzleFlash.GetComponent<MeshRenderer> ().enabled);
		Assert.True (l.Player.currentHealth < 1000);

		// A radius-2 collider at z = 5 lies between the enemy near z = 14 and the player at the
		// origin. Shots during the next half second must therefore be blocked, leaving health
		// unchanged.
		var wall = new GameObject ();
		wall.AddComponent<Collider> ().radius = 2;
		wall.transform.position = new Vector3 (0, 0, 5);
		float health = l.Player.currentHealth;
		Host.Run (0.5f);
		Assert.Equal (health, l.Player.currentHealth);

		Object.Destroy (wall);
		// With health at 1, a single frame must leave the AI without a player reference and with
		// flash, tracer and firing sound all off.
		l.Player.currentHealth = 1;
		Host.Frame ();
		Assert.True (ai.player == null);
		Assert.False (ai.muzzleFlash.activeSelf || ai.bulletTracer.activeSelf || ai.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void HitsLowerHealthAndDeathIsCountedOnceThenTheEnemyIsRemoved () {
		HealthManager enemy = l.Enemies [0];
		// One frame runs before any damage, so the level's start-up frame has passed.
		Host.Frame ();
		// 40 damage on 100 leaves 60, and the bar fill is 60 / 100 = 0.6. The hit must also spawn
		// a Spoil at spoilPosition and set the AI's petroling flag.
		enemy.applyDamage (40);
		Assert.Equal (60, enemy.totalHealth);
		Assert.Equal (0.6f, enemy.HealthFiller.fillAmount, 5);
		Assert.Equal (enemy.spoilPosition.position, Spawned ("Spoil").transform.position);
		Assert.True (Ai (0).petroling);
		// The first 60 brings health to 0 and kills. The second hit must not count another death,
		// so the controller's task goes from 2 to 1 only once.
		enemy.applyDamage (60);
		enemy.applyDamage (60);
		Assert.True (enemy.isDead && enemy.GetComponent<Animation> ().IsPlaying ("dead"));
		Assert.Equal (1, l.Controller.task);
		// The body must survive 3.9 s after death and be gone by 4.1 s.
		Host.Run (3.9f);
		Assert.True (enemy.gameObject != null);
		Host.Run (0.2f);
		Assert.True (enemy.gameObject == null);

		// An enemy without a health bar: explosions within 3 s count once.
		enemy = l.Enemies [1];
		enemy.HealthFiller = null;
		// Two explosions at the same instant take 10 only once (100 to 90). After 3.1 s a third
		// one lands, giving 80.
		enemy.explosionDamage (10);
		enemy.explosionDamage (10);
		Assert.Equal (90, enemy.totalHealth);
		Host.Run (3.1f);
		enemy.explosionDamage (10);
		Assert.Equal (80, enemy.totalHealth);

		// The player's health, on an object with no enemy AI: a fatal hit ends in death.
		var player = l.Player.gameObject.AddComponent<HealthManager> ();
		player.gameObject.AddComponent<AudioSource> ();
		player.isPlayer = true;
		player.totalHealth = 10;
		player.spoil_pref = enemy.spoil_pref;
		player.spoilPosition = player.transform;
		// 10 damage on 10 health reaches exactly 0, which must count as a death for the player.
		player.applyDamage (10);
		Assert.True (player.isDead);
	}

	[Fact]
	public void RocketMarksTheEnemyNearestTheLauncherFliesToItAndExplodes () {
		HealthManager first = l.Enemies [0], nearest = l.Enemies [1];
		// At (4, 0, 6) this enemy is about 7.2 units from the origin, against 8 for the enemy at
		// (0, 0, 8), so it becomes the nearest.
		nearest.transform.position = new Vector3 (4, 0, 6);
		l.Launcher.rocketLauncher_Clicked ();
		// 0.6 s covers the half-second launch delay. By then the rocket exists and has marked its
		// target by activating the target's first child.
		Host.Run (0.6f);
		var rocket = Object.FindObjectOfType<HomingMissile_Launcher> ();
		Assert.Same (nearest.gameObject, rocket.closestTarget);
		Assert.True (nearest.transform.GetChild (0).gameObject.activeSelf);
		Assert.False (first.transform.GetChild (0).gameObject.activeSelf);
		// The distance must shrink over the next half second, which shows the rocket homing in.
		float distance = Vector3.Distance (rocket.transform.position, nearest.transform.position);
		Host.Run (0.5f);
		Assert.True (Vector3.Distance (rocket.transform.position, nearest.transform.position) < distance);

		// By 2.6 s the rocket must have hit and been destroyed. The target takes 300 (100 to
		// -200), the other enemy is untouched, explosion prefabs are spawned and the marker is
		// cleared.
		Host.Run (1.5f);
		Assert.True (rocket == null);
		Assert.Equal (-200, nearest.totalHealth);
		Assert.Equal (100, first.totalHealth);
		Assert.True (Spawned ("Explosion") != null && Spawned ("ExplosiveDamage") != null);
		Assert.False (nearest.transform.GetChild (0).gameObject.activeSelf);

		// The dead enemy's body, not the first in the list, is removed while the next rocket flies.
		l.Launcher.rocketLauncher_Clicked ();
		Host.Run (0.6f);
		// Destroying the dead target while the second rocket flies forces a new choice, so the
		// survivor becomes closestTarget and gets the marker.
		Object.Destroy (nearest.gameObject);
		Host.Frame ();
		Assert.Same (first.gameObject, Object.FindObjectOfType<HomingMissile_Launcher> ().closestTarget);
		Assert.True (first.transform.GetChild (0).gameObject.activeSelf);
	}

	[Fact]
	public void LauncherPlaysTheFireSoundAtOnceAndSpawnsTheRocketHalfASecondLater () {
		Host.Frame ();
		float pressed = Time.time;
		l.Launcher.rocketLauncher_Clicked ();
		Assert.True (l.Launcher.fireRocket.isPlaying);
		// Steps at most 60 frames until the rocket appears. The elapsed time must fall between 0.5
		// and 0.52 s, which leaves about one frame of slack.
		for (int i = 0; i < 60 && Spawned ("Rocket") == null; i++)
			Host.Frame ();
		Assert.InRange (Time.time - pressed, 0.5f, 0.52f);
		Assert.Equal (l.Launcher.rocketSpawn_Point.transform.position, Spawned ("Rocket").transform.position);
	}
}
