// Stand-in for the Unity engine (UnityEngine, Unity 5), which can't be had here: a plain loop that
// runs the scripts in src/ as Unity does, with only the members they call, plus Application.scenes
// and Application.Frame for the host, Time.frameCount for the pad, and AudioSource.isPlaying, which
// tells that Play was called.
// One frame is one fixed step of 0.02 s. A child follows its parent's position only; colliders and
// cameras ignore scale and rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Takes only a Component: a GameObject argument throws InvalidCastException in this stub,
		/// while Unity destroys the whole object.
		/// </summary>
		public static void DestroyImmediate (Object obj)
		{
			var c = (Component)obj;
			c.gameObject.components.Remove (c);
			c.destroyed = true;
		}

		/// <summary>
		/// Takes only a GameObject: a component argument throws InvalidCastException here, while
		/// Unity keeps that component's object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;

		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag that is not defined is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject ()
		{
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		internal static List<T> Every<T> ()
		{
			return all.SelectMany (g => g.components).OfType<T> ().ToList ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			(c as MonoBehaviour)?.Send ("Awake");
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object
	{
		internal bool destroyed;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			T own = GetComponent<T> ();
			if (own != null)
				return own;
			foreach (var g in GameObject.all.ToList ()) {
				if (g.transform.parent == transform) {
					T found = g.transform.GetComponentInChildren<T> ();
					if (found != null)
						return found;
				}
			}
			return default (T);
		}

		public T GetComponentInParent<T> ()
		{
			T own = GetComponent<T> ();
			if (own != null || transform.parent == null)
				return own;
			return transform.parent.GetComponentInParent<T> ();
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		public void Rotate (Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Coroutine> routines = new List<Coroutine> ();

		// Messages are found by name, private ones too, as Unity does.
		internal object Send (string message, params object[] args)
		{
			MethodInfo m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			// An exception from a script leaves the frame unfinished here, while Unity logs it and
			// goes on with the other scripts.
			return m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine (this, routine);
			routines.Add (c);
			c.Step ();
			return c;
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)Send (methodName));
		}

		public void StopAllCoroutines ()
		{
			routines.Clear ();
		}
	}

	public class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal float resume;
		internal int frame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Runs the body up to its next yield; a coroutine stopped or ended is no longer in its
		// owner's list.
		internal void Step ()
		{
			frame = Time.frameCount;
			if (!routine.MoveNext ()) {
				owner.routines.Remove (this);
				return;
			}
			var wait = routine.Current as WaitForSeconds;
			resume = Time.time + (wait == null ? 0f : wait.seconds);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
	}

	public class AsyncOperation
	{
		internal int level;
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		/// <summary>
		/// Set by the host: the scenes in build order, each with the code that builds its objects.
		/// </summary>
		public static (string name, Action build)[] scenes;
		static int pending = -1;
		static AsyncOperation loading;

		public static int loadedLevel;

		public static void LoadLevel (int index)
		{
			pending = index;
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Array.FindIndex (scenes, s => s.name == name));
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			loading = new AsyncOperation { level = Array.FindIndex (scenes, s => s.name == name) };
			return loading;
		}

		/// <summary>
		/// Runs one frame for the host: a requested load, then Start, FixedUpdate, physics, Update
		/// and coroutines.
		/// </summary>
		public static void Frame ()
		{
			if (loading != null && loading.allowSceneActivation) {
				pending = loading.level;
				loading = null;
			}
			if (pending >= 0)
				Load ();
			Time.frameCount++;
			Time.time = Time.frameCount * 0.02f;
			Each (b => {
				if (!b.started) {
					b.started = true;
					b.Send ("Start");
				}
			});
			Each (b => b.Send ("FixedUpdate"));
			Physics2D.Step (0.02f);
			Each (b => b.Send ("Update"));
			Each (b => {
				foreach (var c in b.routines.ToList ())
					if (b.routines.Contains (c) && c.frame < Time.frameCount && Time.time >= c.resume)
						c.Step ();
			});
		}

		static void Each (Action<MonoBehaviour> message)
		{
			// Only destroyed scripts are skipped: a script with enabled false still gets Start,
			// FixedUpdate and Update here, which Unity does not send it.
			foreach (var b in GameObject.Every<MonoBehaviour> ())
				if (!b.destroyed)
					message (b);
		}

		// Ends every object not kept by DontDestroyOnLoad, then builds the scene.
		static void Load ()
		{
			foreach (var g in GameObject.all.ToList ()) {
				if (!g.kept) {
					GameObject.all.Remove (g);
					// Components are only marked destroyed and no OnDestroy is sent, while Unity
					// sends it to the scripts of an unloaded object.
					g.components.ForEach (c => c.destroyed = true);
				}
			}
			loadedLevel = pending;
			pending = -1;
			scenes [loadedLevel].build ();
		}
	}

	public class Rigidbody2D : Component
	{
		public float mass = 1f;
		public float drag;
		public Vector2 velocity;
		Vector2 force;

		public void AddForce (Vector2 f)
		{
			force += f;
		}

		// The force accelerates the body, drag damps it, and it moves its transform.
		internal void Step (float dt)
		{
			// No gravity acts here, while a Unity body has gravityScale 1 and falls under the
			// project's gravity.
			velocity += force / mass * dt;
			velocity *= 1f / (1f + dt * drag);
			transform.position += (Vector3)(velocity * dt);
			force = Vector2.zero;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1f, 1f);
		public Vector2 offset;

		internal Vector2 min { get { return (Vector2)transform.position + offset - size / 2f; } }
		internal Vector2 max { get { return (Vector2)transform.position + offset + size / 2f; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();

		// Moves the bodies, then tells the scripts on both objects of each new overlap with a trigger.
		internal static void Step (float dt)
		{
			GameObject.Every<Rigidbody2D> ().ForEach (r => r.Step (dt));
			var boxes = GameObject.Every<BoxCollider2D> ().Where (b => b.enabled).ToList ();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes [i], b = boxes [j];
					// Only a pair with a trigger counts: solid boxes pass through each other,
					// neither box needs the Rigidbody2D that Unity requires on at least one, and
					// no exit or stay message is ever sent.
					if (!(a.isTrigger || b.isTrigger) || !(a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y))
						continue;
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) {
						Enter (a, b);
						Enter (b, a);
					}
				}
			}
			touching = now;
		}

		static void Enter (Collider2D self, Collider2D other)
		{
			foreach (var s in self.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				s.Send ("OnTriggerEnter2D", other);
		}

		/// <summary>
		/// The first enabled collider on a masked layer that the ray meets within distance; a zero
		/// direction tests the origin point.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D ();
			float best = float.MaxValue;
			Vector2 d = direction.magnitude > 0 ? direction.normalized : direction;
			foreach (var box in GameObject.Every<BoxCollider2D> ()) {
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				float near = 0f, far = distance;
				Slab (origin.x, d.x, box.min.x, box.max.x, ref near, ref far);
				Slab (origin.y, d.y, box.min.y, box.max.y, ref near, ref far);
				if (near <= far && near < best) {
					best = near;
					hit.collider = box;
				}
			}
			return hit;
		}

		// Narrows [near, far] to where the ray is between lo and hi on one axis.
		static void Slab (float o, float d, float lo, float hi, ref float near, ref float far)
		{
			if (d == 0) {
				if (o < lo || o > hi)
					far = -1f;
				return;
			}
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			near = Math.Max (near, Math.Min (t1, t2));
			far = Math.Min (far, Math.Max (t1, t2));
		}
	}

	public class Camera : Behaviour
	{
		// The screen is 800 × 600 pixels.
		const float width = 800f, height = 600f;

		public float orthographicSize = 5f;

		public static Camera main {
			get { return GameObject.Every<Camera> ().FirstOrDefault (c => c.gameObject.tag == "MainCamera"); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float unit = 2f * orthographicSize / height;
			return transform.position + new Vector3 ((position.x - width / 2f) * unit, (position.y - height / 2f) * unit, position.z);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class SpriteRenderer : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
		/// <summary>
		/// Unity's Color.yellow is (1, 0.92, 0.016, 1); this stub gives pure yellow.
		/// </summary>
		public static Color yellow { get { return new Color (1f, 1f, 0f, 1f); } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Min (float a, float b)
		{
			return Math.Min (a, b);
		}

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}

		public static float Sin (float f)
		{
			return (float)Math.Sin (f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// A whole number from min up to, but not including, max.
		/// </summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns the zero vector.
		/// </summary>
		public Vector2 normalized { get { return this / magnitude; } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float f) { return new Vector2 (a.x * f, a.y * f); }
		public static Vector2 operator * (float f, Vector2 a) { return a * f; }
		public static Vector2 operator / (Vector2 a, float f) { return new Vector2 (a.x / f, a.y / f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis (new Vector3 (0, 1, 0), y) * Axis (new Vector3 (1, 0, 0), x) * Axis (new Vector3 (0, 0, 1), z);
		}

		static Quaternion Axis (Vector3 axis, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		/// <summary>
		/// Turns along the shorter arc from a to b; t is clamped to [0, 1].
		/// </summary>
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0f) {
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1f - t, wb = t;
			if (dot < 0.9995f) {
				double angle = Math.Acos (dot);
				wa = (float)(Math.Sin (wa * angle) / Math.Sin (angle));
				wb = (float)(Math.Sin (t * angle) / Math.Sin (angle));
			}
			return new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0f) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (r.x, r.y, r.z);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
}

namespace UnityEngine.EventSystems
{
	public interface ICancelHandler
	{
	}
}

namespace UnityEngine.UI
{
	// Stands here so that the namespace exists; src/ names no member of it.
	public class Selectable : Behaviour
	{
	}
}
