// Stand-in for the Unity engine's object model (UnityEngine): game objects, components, the
// message lifecycle, coroutines and the host's side that runs frames. The engine is not rebuilt:
// only the members that src/ calls, and what a host needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();

		public static void Destroy (Object o) {
			if (o is GameObject go) {
				go.transform.parent?.children.Remove (go.transform);
				Host.Remove (go);
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
			Host.Prune ();
		}

		/// <summary>Puts an active copy of the original, with copies of its components and children, into the scene.</summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = Copy (original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy)
				Host.Wake (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent) {
			var go = new GameObject (original.name) { tag = original.tag, active = original.active };
			go.transform.SetParent (parent);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components) {
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = go;
				if (k is Behaviour b)
					b.awoken = b.started = false;
				go.components.Add (k);
			}
			foreach (var child in original.transform.children)
				Copy (child.gameObject, go.transform);
			return go;
		}

		public static T FindObjectOfType<T> () where T : Object => Host.Live ().SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException (string message) : base (message) { }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly Transform own;
		// As in the engine, a destroyed object's transform can't be reached.
		public Transform transform => destroyed ? throw new MissingReferenceException (name + " has been destroyed") : own;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, prefab;

		public GameObject (string name = "New Game Object") {
			this.name = name;
			own = new Transform { gameObject = this };
			Host.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		// A prefab is kept out of the running scene, so nothing under it is active there.
		public bool activeInHierarchy => active && !destroyed && (transform.parent is null ? !prefab : transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Host.Wake (this);
			else if (was && !activeInHierarchy)
				Host.Prune ();
		}

		public bool CompareTag (string t) => tag == t;

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			if (activeInHierarchy && !Host.loading)
				Host.Wake (c);
			return c;
		}

		public void SendMessage (string methodName) {
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ())
				Host.Send (b, methodName);
		}

		public static GameObject Find (string name) => Host.Live ().FirstOrDefault (g => g.name == name);
		public static GameObject FindWithTag (string tag) => FindGameObjectWithTag (tag);
		public static GameObject FindGameObjectWithTag (string tag) => Host.Live ().FirstOrDefault (g => g.CompareTag (tag));
		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.Live ().Where (g => g.CompareTag (tag)).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public bool CompareTag (string t) => gameObject.CompareTag (t);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now, the rest as its waits end.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			string type = routine.GetType ().Name; // "<MethodName>d__N"
			var c = new Coroutine { owner = this, routine = routine, name = type.Substring (1, Math.Max (0, type.IndexOf ('>') - 1)) };
			Host.routines.Add (c);
			c.Step ();
			return c;
		}

		public void StopCoroutine (string methodName) => Host.routines.RemoveAll (c => c.owner == this && c.name == methodName);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal float until;

		internal void Step () {
			if (!routine.MoveNext ())
				Host.routines.Remove (this);
			else
				until = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Transform parent { get; internal set; }
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent is null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse (parent.rotation) * value;
		}
		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler (value);
		}
		public Transform root => parent is null ? this : parent.root;
		public Transform GetChild (int index) => children [index];

		/// <summary>Keeps the world position and rotation, as the engine does by default.</summary>
		public void SetParent (Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
			position = pos;
			rotation = rot;
		}

		public void LookAt (Transform target) => rotation = Quaternion.LookRotation (target.position - position);
		public void Translate (Vector3 translation) => position += rotation * translation;
	}

	/// <summary>
	/// The host's side, which the engine does and no script calls: scene loads, frames, and a clean
	/// start for the next test or run.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static bool loading;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>Clears the scene, PlayerPrefs, the time scale and what the stand-in recorded.</summary>
		public static void Reset () {
			Load (() => { });
			PlayerPrefs.ints.Clear ();
			Time.timeScale = 1;
			Application.loadedLevelName = Application.openedURL = Handheld.movie = null;
		}

		/// <summary>Replaces the scene with what build makes; Awake and OnEnable run once all of it is wired.</summary>
		public static void Load (Action build) {
			foreach (var go in objects.ToArray ())
				Remove (go);
			routines.Clear ();
			touching.Clear ();
			Time.time = 0;
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			foreach (var go in Live ().Where (g => g.transform.parent is null).ToArray ())
				Wake (go);
		}

		/// <summary>Keeps an object out of the running scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab (GameObject go) {
			go.prefab = true;
			return go;
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds * 60); i > 0; i--)
				Frame (1 / 60f);
		}

		/// <summary>One frame: physics, Start and Update, the coroutines whose wait is over, LateUpdate.</summary>
		public static void Frame (float seconds = 1 / 60f) {
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Touch ();
			var live = Live ().SelectMany (g => g.components).OfType<MonoBehaviour> ().ToArray ();
			foreach (var b in live)
				if (!b.started && Runs (b)) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (var b in live)
				if (b.started && Runs (b))
					Send (b, "Update");
			foreach (var c in routines.ToArray ())
				if (c.until <= Time.time && routines.Contains (c))
					c.Step ();
			foreach (var b in live)
				if (b.started && Runs (b))
					Send (b, "LateUpdate");
		}

		static bool Runs (Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static IEnumerable<GameObject> Live () => objects.Where (g => g.activeInHierarchy);

		internal static Collider[] Colliders () => Live ().SelectMany (g => g.components).OfType<Collider> ().ToArray ();

		internal static void Remove (GameObject go) {
			go.destroyed = true;
			foreach (var c in go.components)
				c.destroyed = true;
			objects.Remove (go);
			foreach (var child in go.own.children)
				Remove (child.gameObject);
		}

		// Deactivating or destroying an object stops its coroutines.
		internal static void Prune () => routines.RemoveAll (c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);

		internal static void Wake (GameObject go) {
			foreach (var c in go.components.ToArray ())
				Wake (c);
			foreach (var child in go.transform.children.ToArray ())
				if (child.gameObject.activeInHierarchy)
					Wake (child.gameObject);
		}

		internal static void Wake (Component c) {
			if (c is Behaviour b) {
				if (!b.awoken) {
					b.awoken = true;
					Send (b, "Awake");
				}
				if (Runs (b))
					Send (b, "OnEnable");
			}
		}

		// A collider is a sphere; pairs that begin to overlap this frame are told so.
		static void Touch () {
			var all = Colliders ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all [i], b = all [j];
					if (a.destroyed || b.destroyed || Vector3.Distance (a.transform.position, b.transform.position) >= a.radius + b.radius || !now.Add ((a, b)) || touching.Contains ((a, b)))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					Transform ta = a.transform, tb = b.transform; // the first told may destroy itself
					Tell (a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { transform = tb });
					Tell (b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { transform = ta });
				}
			touching = now;
		}

		static void Tell (Collider c, string message, object other) {
			foreach (var b in c.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
				if (!b.destroyed && b.gameObject.activeInHierarchy)
					Send (b, message, other);
		}

		/// <summary>Calls the message by name, private ones too, as the engine does.</summary>
		internal static void Send (Component c, string message, params object[] args) {
			var key = (c.GetType (), message);
			if (!methods.TryGetValue (key, out var m))
				methods [key] = m = c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}
