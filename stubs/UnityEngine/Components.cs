// Stand-in for the Unity engine's built-in components and services (UnityEngine, UnityEngine.UI,
// UnityEngine.AI, UnityEngine.SceneManagement). Nothing is rendered, heard or loaded from disk:
// each keeps the state that src/ sets and reads, and records what it was asked to load or open.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip (string name) => this.name = name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	/// <summary>The named clip stays playing until another is played.</summary>
	public class Animation : Behaviour
	{
		public string playing;
		public void Play (string animation) => playing = animation;
		public void CrossFade (string animation) => playing = animation;
		public bool IsPlaying (string animation) => playing == animation;
	}

	public class Animator : Behaviour { }

	public class MeshRenderer : Behaviour { }

	public class ParticleSystem : Component
	{
		bool emitting = true;
		public EmissionModule emission => new EmissionModule { system = this };

		// A copy of the module writes through to its system, as in the engine.
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled {
				get => system.emitting;
				set => system.emitting = value;
			}
		}
	}

	/// <summary>A sphere around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public Transform transform;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>The nearest collider that the segment enters; one that holds the start point is entered behind it, so passed over.</summary>
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			float best = 2;
			Vector3 d = end - start;
			foreach (var c in Host.Colliders ()) {
				Vector3 f = start - c.transform.position;
				float a = Vector3.Dot (d, d), b = 2 * Vector3.Dot (f, d), k = f.sqrMagnitude - c.radius * c.radius, disc = b * b - 4 * a * k;
				if (disc < 0)
					continue;
				float t = (-b - (float)Math.Sqrt (disc)) / (2 * a);
				if (t >= 0 && t <= 1 && t < best) {
					best = t;
					hitInfo.transform = c.transform;
				}
			}
			return best <= 1;
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) => ints.TryGetValue (key, out int v) ? v : defaultValue;
		public static void SetInt (string key, int value) => ints [key] = value;
	}

	public static class Application
	{
		/// <summary>The scene last asked for; no scene file is loaded.</summary>
		public static string loadedLevelName;
		/// <summary>The address last opened.</summary>
		public static string openedURL;
		public static void LoadLevel (string name) => loadedLevelName = name;
		public static void OpenURL (string url) => openedURL = url;
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		/// <summary>The movie last asked for; none is played.</summary>
		public static string movie;
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode) => movie = path;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		// No renderer: nothing is drawn.
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color;
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float stoppingDistance;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) => Application.loadedLevelName = sceneName;
	}
}
