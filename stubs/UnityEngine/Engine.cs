// Stands in for the Unity engine (UnityEngine.dll), which cannot run here: the objects, components
// and scene life cycle that the game's scripts use, and EngineStandIn, the stand-in's own members
// that build, start and drive a scene where Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null);
		}

		/// <summary>
		/// Copies the prefab's object with its children and components into the scene, active as the
		/// original is, and hands back the copy of the component given.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Component
		{
			GameObject copy = original.gameObject.Clone (null);
			copy.name = original.name + "(Clone)";
			EngineStandIn.Enable (copy);
			return (T)copy.components [original.gameObject.components.IndexOf (original)];
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag (string tag)
		{
			return gameObject.tag == tag;
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, live, started;

		/// <summary>
		/// Runs the routine at once up to its first yield; the frames resume it.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return EngineStandIn.Run (new Coroutine { routine = routine, owner = this, list = EngineStandIn.coroutines });
		}

		public void StopCoroutine (Coroutine routine)
		{
			EngineStandIn.coroutines.Remove (routine);
		}

		public void Invoke (string methodName, float time)
		{
			EngineStandIn.Run (new Coroutine { routine = Later (methodName, time), owner = this, list = EngineStandIn.invokes });
		}

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			EngineStandIn.Call (this, methodName, null);
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal List<Coroutine> list;
		internal double wake;
		internal int frame;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true;

		/// <summary>
		/// A new object is part of the loaded scene, at its root.
		/// </summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			EngineStandIn.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value)
		{
			if (value == active) {
				return;
			}
			if (value) {
				active = true;
				EngineStandIn.Enable (this);
			} else {
				EngineStandIn.Disable (this);
				active = false;
			}
		}

		public static GameObject Find (string name)
		{
			return EngineStandIn.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return EngineStandIn.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}

		/// <summary>
		/// Calls the named method, whatever its access, with the optional argument, on each behaviour
		/// of this object; inactive objects get no messages.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy) {
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
					received |= EngineStandIn.Call (behaviour, methodName, value);
				}
			}
			if (!received) {
				Debug.Log ("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component component in components.Skip (1)) {
				Component copied = component.Copy ();
				copied.gameObject = copy;
				copy.components.Add (copied);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone (copy.transform);
			}
			return copy;
		}
	}

	/// <summary>
	/// Parents here carry no rotation or offset of their own, so world and local values are one.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void LookAt (Transform target)
		{
			double x = target.localPosition.x - localPosition.x, y = target.localPosition.y - localPosition.y, z = target.localPosition.z - localPosition.z;
			localEulerAngles = new Vector3 ((float)(-Math.Atan2 (y, Math.Sqrt (x * x + z * z)) * 180 / Math.PI), (float)(Math.Atan2 (x, z) * 180 / Math.PI), 0);
		}
	}

	/// <summary>
	/// The stand-in's own members, which Unity does not have: scenes registered by number, loaded
	/// and started, frames run, keys held down, and a record of all that was printed.
	/// </summary>
	public static class EngineStandIn
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly List<string> log = new List<string> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> (), invokes = new List<Coroutine> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static AsyncOperation loading;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static bool started;
		static int frame;
		static double time;

		public static int scene { get; private set; }

		public static void Register (int index, Action build)
		{
			scenes [index] = build;
		}

		/// <summary>
		/// Takes a built object and its children out of the scene, to be copied by Instantiate.
		/// </summary>
		public static void Prefab (GameObject prefab)
		{
			foreach (GameObject o in Tree (prefab)) {
				objects.Remove (o);
			}
		}

		/// <summary>
		/// The key is down during the next frame.
		/// </summary>
		public static void KeyDown (KeyCode key)
		{
			keysDown.Add (key);
		}

		/// <summary>
		/// Disables the loaded scene, builds scene index (empty where none is registered) and starts
		/// it: Awake then OnEnable on every behaviour of an active object.
		/// </summary>
		public static void Load (int index)
		{
			foreach (MonoBehaviour behaviour in Live ()) {
				Sleep (behaviour);
			}
			objects.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			loading = null;
			started = false;
			scene = index;
			Action build;
			if (scenes.TryGetValue (index, out build)) {
				build ();
			}
			started = true;
			foreach (GameObject o in objects.ToArray ()) {
				Wake (o);
			}
		}

		/// <summary>
		/// One frame of the given real seconds: Start where due, Update, coroutines, Invoke,
		/// LateUpdate, OnGUI, then the scene whose loading was allowed.
		/// </summary>
		public static void Frame (double seconds)
		{
			frame++;
			double scaled = seconds * Time.timeScale;
			Time.deltaTime = (float)scaled;
			time += scaled;
			MonoBehaviour[] live = Live ();
			foreach (MonoBehaviour behaviour in live.Where (b => b.live && !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start", null);
			}
			foreach (MonoBehaviour behaviour in live.Where (b => b.live)) {
				Call (behaviour, "Update", null);
			}
			Resume (coroutines);
			Resume (invokes);
			foreach (string message in new [] { "LateUpdate", "OnGUI" }) {
				foreach (MonoBehaviour behaviour in Live ().Where (b => b.started)) {
					Call (behaviour, message, null);
				}
			}
			keysDown.Clear ();
			if (loading != null && loading.allowSceneActivation) {
				Load (loading.scene);
			}
		}

		public static void Print (string line)
		{
			log.Add (line);
			Console.WriteLine (line);
		}

		internal static void Enable (GameObject gameObject)
		{
			if (started && gameObject.activeInHierarchy) {
				foreach (GameObject o in Tree (gameObject).ToArray ()) {
					Wake (o);
				}
			}
		}

		internal static void Disable (GameObject gameObject)
		{
			if (started && gameObject.activeInHierarchy) {
				foreach (GameObject o in Tree (gameObject).Where (o => o.activeInHierarchy).ToArray ()) {
					foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour> ().Where (b => b.live)) {
						Sleep (behaviour);
					}
				}
			}
		}

		internal static Coroutine Run (Coroutine routine)
		{
			routine.list.Add (routine);
			Step (routine);
			return routine;
		}

		/// <summary>
		/// Calls a method by name with no argument or one, converted where it is text or a number.
		/// As in Unity, an exception is printed and play goes on.
		/// </summary>
		internal static bool Call (MonoBehaviour behaviour, string name, object argument)
		{
			string key = behaviour.GetType ().FullName + "." + name + (argument == null);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				method = methods [key] = behaviour.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where (m => m.Name == name && m.GetParameters ().Length <= 1)
					.OrderBy (m => m.GetParameters ().Length == (argument == null ? 0 : 1) ? 0 : 1).FirstOrDefault ();
			}
			if (method == null) {
				return false;
			}
			try {
				ParameterInfo[] parameters = method.GetParameters ();
				Type type = parameters.Length == 0 ? null : parameters [0].ParameterType;
				method.Invoke (behaviour, type == null ? null : new [] { argument == null || type.IsInstanceOfType (argument) ? argument : Convert.ChangeType (argument, type, CultureInfo.InvariantCulture) });
			} catch (Exception e) {
				Print (behaviour.name + "." + name + ": " + (e.InnerException ?? e).Message);
			}
			return true;
		}

		/// <summary>
		/// Awake, once, then OnEnable, for each behaviour while its object stays active.
		/// </summary>
		static void Wake (GameObject o)
		{
			foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (!behaviour.awake && o.activeInHierarchy) {
					behaviour.awake = true;
					Call (behaviour, "Awake", null);
				}
				if (behaviour.enabled && !behaviour.live && o.activeInHierarchy) {
					behaviour.live = true;
					Call (behaviour, "OnEnable", null);
				}
			}
		}

		static void Sleep (MonoBehaviour behaviour)
		{
			behaviour.live = false;
			coroutines.RemoveAll (c => c.owner == behaviour);
			Call (behaviour, "OnDisable", null);
		}

		static MonoBehaviour[] Live ()
		{
			return objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => b.live && b.enabled).ToArray ();
		}

		static IEnumerable<GameObject> Tree (GameObject root)
		{
			return new [] { root }.Concat (root.transform.children.ToArray ().SelectMany (c => Tree (c.gameObject)));
		}

		static void Resume (List<Coroutine> list)
		{
			foreach (Coroutine routine in list.ToArray ()) {
				if (list.Contains (routine) && routine.frame < frame && time + 1e-9 >= routine.wake) {
					Step (routine);
				}
			}
		}

		static void Step (Coroutine routine)
		{
			bool more;
			try {
				more = routine.routine.MoveNext ();
			} catch (Exception e) {
				Print (routine.owner.name + ": " + e.Message);
				more = false;
			}
			if (!more) {
				routine.list.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
			routine.wake = wait == null ? 0 : time + wait.seconds;
			routine.frame = frame;
		}
	}
}
