// Stand-in for the Unity engine's core: objects and components, messages by reflection, the frame loop with
// coroutines, Time, Input, Screen, Debug, Application, and Engine, the controls a host or a test drives it with.
// There is no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static void Destroy (Object obj) { Destroy (obj, 0); }

		public static void Destroy (Object obj, float t)
		{
			if (!(obj is null)) Engine.destroys.Add ((obj, Time.now + t));
		}

		public static void DestroyImmediate (Object obj) { Engine.DestroyNow (obj); }

		/// <summary>
		/// Does nothing here, as this world has no scenes to load; Unity keeps such an object alive
		/// across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) { }

		/// <summary>
		/// Rebuilds from the prefab JSON the original was made from, so changes made to the
		/// original since then are not copied, unlike Unity, which clones the object as it stands.
		/// </summary>
		public static GameObject Instantiate (GameObject original) { return Prefab.Build (original.prefab); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal JsonElement prefab;

		public Transform transform { get; }

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool inWorld)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a plain Transform to any
			// object not made for its UI.
			transform = new RectTransform { gameObject = this };
			components.Add (transform);
			if (inWorld) Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			// Only a first activation does more than set the flag, by sending Awake; Unity also
			// sends OnEnable and OnDisable on each change, which this stub never does.
			if (activeInHierarchy) Engine.AwakeTree (this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (activeInHierarchy) Engine.AwakeTree (this);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }

		public void SendMessage (string methodName, object value = null)
		{
			// A component without the method is skipped silently, where Unity's SendMessage by
			// default logs an error when no component receives it.
			foreach (Component c in components.ToArray ()) Engine.Send (c, methodName, value);
		}

		public static GameObject Find (string name)
		{
			// Matches the whole name only; Unity also reads a name with slashes as a path through
			// the hierarchy.
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }

		public T[] GetComponentsInChildren<T> ()
		{
			var found = new List<T> ();
			Collect (transform, found);
			return found.ToArray ();
		}

		static void Collect<T> (Transform t, List<T> found)
		{
			if (!t.gameObject.activeInHierarchy) return;
			found.AddRange (t.gameObject.components.OfType<T> ());
			foreach (Transform child in t.children) Collect (child, found);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it sends nothing, unlike Unity's enabled property, which
		/// sends OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add (co);
			Engine.Step (co);
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wake;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Transform parent { get { return parentTransform; } }

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		public Vector3 position {
			// Rotation plays no part in world position here, while Unity rotates the local offset
			// by the parent's rotation.
			get { return parent == null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Divide (value - parent.position, parent.lossyScale); }
		}

		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				localScale = p == null ? scale : Divide (scale, p.lossyScale);
			}
		}

		public void SetAsLastSibling ()
		{
			if (parent == null) return;
			parent.children.Remove (this);
			parent.children.Add (this);
		}

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		static Vector3 Divide (Vector3 a, Vector3 b) { return new Vector3 (a.x / b.x, a.y / b.y, a.z / b.z); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Every frame lasts exactly FrameTime in this stub, where Unity measures deltaTime from
		/// real elapsed time.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static bool down, held, up;
		internal static KeyCode key;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// The button number is ignored, so every button reports the one simulated pointer, unlike
		/// Unity, which tracks each mouse button on its own.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return down; }
		public static bool GetMouseButtonUp (int button) { return up; }
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetKeyDown (KeyCode k) { return key == k; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size here; Unity reports the real screen or window.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		static string dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "unity-game");

		/// <summary>
		/// Always Android here, while Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// Settable so that tests keep their saves apart from the player's.
		public static string persistentDataPath {
			get { Directory.CreateDirectory (dataPath); return dataPath; }
			set { dataPath = value; }
		}
	}

	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static double fixedTime;
		static int frame;

		/// <summary>One frame: Starts, fixed steps with physics, Updates, coroutines, then destroys.</summary>
		public static void Frame ()
		{
			frame++;
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started && b.awoken && Live (b)) {
					b.started = true;
					Send (b, "Start", null);
				}
			for (fixedTime += FrameTime * Time.timeScale; fixedTime > FrameTime - 1e-6; fixedTime -= FrameTime) {
				Message ("FixedUpdate");
				Physics2D.Step (FrameTime);
			}
			Time.now += Time.deltaTime;
			Message ("Update");
			foreach (Coroutine co in routines.ToArray ()) Step (co);
			foreach (var d in destroys.ToArray ())
				if (d.at <= Time.now + 1e-6) {
					destroys.Remove (d);
					DestroyNow (d.obj);
				}
			Input.down = Input.up = false;
			Input.key = KeyCode.None;
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--) Frame ();
		}

		/// <summary>Moves the pointer to screen pixel (x, y) and presses or releases it.</summary>
		public static void SetPointer (float x, float y, bool pressed)
		{
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.down = pressed && !Input.held;
			Input.up = !pressed && Input.held;
			Input.held = pressed;
		}

		/// <summary>A press for one frame, then a release for one.</summary>
		public static void Touch (float x, float y)
		{
			SetPointer (x, y, true);
			Frame ();
			SetPointer (x, y, false);
			Frame ();
		}

		public static void SetKey (KeyCode key) { Input.key = key; }

		/// <summary>Sends a message to a named object, its argument parsed as the method's parameter type.</summary>
		public static void Send (string objectName, string method, string arg)
		{
			GameObject go = GameObject.Find (objectName);
			if (go == null) {
				Debug.Log ("No object named " + objectName);
				return;
			}
			foreach (Component c in go.components.ToArray ()) {
				ParameterInfo p = Find (c.GetType (), method)?.GetParameters ().FirstOrDefault ();
				object value = p == null ? null : p.ParameterType.IsEnum ? Enum.Parse (p.ParameterType, arg)
					: Convert.ChangeType (arg, p.ParameterType, CultureInfo.InvariantCulture);
				Send (c, method, value);
			}
		}

		public static void Broadcast (string method, object value)
		{
			foreach (MonoBehaviour b in Behaviours ()) if (b.awoken) Send (b, method, value);
		}

		/// <summary>Destroys every object and clears time, input and pending work, for a fresh world.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.Where (o => o.transform.parent == null).ToArray ()) DestroyNow (go);
			destroys.Clear ();
			routines.Clear ();
			Physics2D.Reset ();
			Time.timeScale = 1;
			Time.now = fixedTime = 0;
			Input.down = Input.held = Input.up = false;
			Input.key = KeyCode.None;
		}

		static MonoBehaviour[] Behaviours ()
		{
			return objects.ToArray ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		static void Message (string method)
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && Live (b)) Send (b, method, null);
		}

		static bool Live (MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		// The most derived declaration of a message, of any visibility; only MonoBehaviours take messages.
		static MethodInfo Find (Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue ((type, name), out m)) return m;
			for (Type t = type; m == null && t != typeof (MonoBehaviour) && typeof (MonoBehaviour).IsAssignableFrom (t); t = t.BaseType)
				m = t.GetMethod (name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return methods[(type, name)] = m;
		}

		internal static void Send (Component c, string name, object value)
		{
			MethodInfo m = Find (c.GetType (), name);
			if (m == null || c.destroyed) return;
			object result;
			try {
				result = m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				// Unity logs an exception thrown by a message and goes on with the frame.
				Debug.LogError (e.InnerException);
				return;
			}
			if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine (routine);
		}

		internal static void AwakeTree (GameObject go)
		{
			if (Prefab.building) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ())
				if (!b.awoken) {
					b.awoken = true;
					Send (b, "Awake", null);
				}
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.active) AwakeTree (child.gameObject);
		}

		internal static void Step (Coroutine co)
		{
			if (co.owner == null) {
				routines.Remove (co);
				return;
			}
			if (co.frame == frame || Time.now + 1e-6 < co.wake) return;
			co.frame = frame;
			bool more;
			try {
				more = co.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
				more = false;
			}
			if (!more) routines.Remove (co);
			else co.wake = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj is null || obj.destroyed) return;
			var go = obj as GameObject;
			if (go == null) {
				if (obj is Component c) {
					c.gameObject.components.Remove (c);
					Kill (c);
				}
				obj.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform.children.ToArray ()) DestroyNow (child.gameObject);
			foreach (Component c in go.components.ToArray ()) Kill (c);
			go.destroyed = true;
			objects.Remove (go);
			go.transform.parent?.children.Remove (go.transform);
		}

		static void Kill (Component c)
		{
			if (c is MonoBehaviour b && b.awoken) Send (b, "OnDestroy", null);
			c.destroyed = true;
		}
	}

	static class Prefab
	{
		internal static bool building;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type> ();

		/// <summary>
		/// A fresh copy of a prefab file: objects and components, then the fields it names, then a blank child
		/// for each public object field still empty, and last Awake.
		/// </summary>
		internal static GameObject Build (JsonElement prefab)
		{
			building = true;
			var parts = new List<(Component c, JsonElement e)> ();
			GameObject root = Make (prefab, null, parts);
			root.name += "(Clone)";
			foreach (var (c, e) in parts)
				foreach (JsonProperty p in e.EnumerateObject ())
					if (p.Name != "type") {
						FieldInfo f = c.GetType ().GetField (p.Name) ?? throw new ArgumentException (c.GetType () + " has no field " + p.Name);
						f.SetValue (c, Value (p.Value, f.FieldType, root.transform));
					}
			var queue = new Queue<Component> (parts.Select (part => part.c));
			while (queue.Count > 0) {
				Component c = queue.Dequeue ();
				foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
					Type t = f.FieldType;
					// Unlike Unity, where an unassigned reference stays null, each public
					// GameObject or Component field left empty gets a new child object of its own.
					if (f.GetValue (c) != null || (t != typeof (GameObject) && !typeof (Component).IsAssignableFrom (t))) continue;
					var child = new GameObject (f.Name);
					child.transform.SetParent (c.transform, false);
					object value = t == typeof (GameObject) ? child : typeof (Transform).IsAssignableFrom (t) ? child.transform : child.AddComponent (t);
					if (value is Component added && !(value is Transform)) queue.Enqueue (added);
					f.SetValue (c, value);
				}
			}
			building = false;
			if (root.activeInHierarchy) Engine.AwakeTree (root);
			return root;
		}

		static GameObject Make (JsonElement e, Transform parent, List<(Component, JsonElement)> parts)
		{
			var go = new GameObject (e.GetProperty ("name").GetString ());
			go.transform.SetParent (parent, false);
			JsonElement v;
			if (e.TryGetProperty ("position", out v)) go.transform.localPosition = (Vector2)Value (v, typeof (Vector2), null);
			if (e.TryGetProperty ("active", out v)) go.active = v.GetBoolean ();
			if (e.TryGetProperty ("components", out v))
				foreach (JsonElement c in v.EnumerateArray ()) parts.Add ((go.AddComponent (TypeOf (c.GetProperty ("type").GetString ())), c));
			if (e.TryGetProperty ("children", out v))
				foreach (JsonElement c in v.EnumerateArray ()) Make (c, go.transform, parts);
			return go;
		}

		static object Value (JsonElement v, Type t, Transform root)
		{
			switch (v.ValueKind) {
			case JsonValueKind.Number:
				return Convert.ChangeType (v.GetDouble (), t);
			case JsonValueKind.True:
			case JsonValueKind.False:
				return v.GetBoolean ();
			case JsonValueKind.Array:
				JsonElement[] items = v.EnumerateArray ().ToArray ();
				if (t.IsArray) {
					Array array = Array.CreateInstance (t.GetElementType (), items.Length);
					for (int i = 0; i < items.Length; i++) array.SetValue (Value (items[i], t.GetElementType (), root), i);
					return array;
				}
				float[] n = items.Select (x => x.GetSingle ()).ToArray ();
				if (t == typeof (Color)) return new Color (n[0], n[1], n[2], n[3]);
				var vector = new Vector2 (n[0], n[1]);
				return t == typeof (Vector3) ? (object)(Vector3)vector : vector;
			}
			string s = v.GetString ();
			if (t == typeof (string)) return s;
			if (t.IsEnum) return Enum.Parse (t, s);
			Transform target = (s == "." ? root : root.Find (s)) ?? throw new ArgumentException ("No object at " + s);
			return t == typeof (GameObject) ? target.gameObject : target.GetComponent (t);
		}

		static Type TypeOf (string name)
		{
			Type type;
			if (types.TryGetValue (name, out type)) return type;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type[] all;
				try {
					all = a.GetTypes ();
				} catch (ReflectionTypeLoadException e) {
					all = e.Types;
				}
				type = all.FirstOrDefault (t => t != null && t.Name == name && typeof (Component).IsAssignableFrom (t));
				if (type != null) return types[name] = type;
			}
			throw new ArgumentException ("No component named " + name);
		}
	}
}
