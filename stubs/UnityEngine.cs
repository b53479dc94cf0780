// Stand-in for the Unity engine's object model: objects, scripts, the scene, prefabs, frames and
// coroutines. Only what the scripts call, plus what a host needs to build a scene and run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// The copy keeps the original's name, unlike Unity, which appends (Clone).
		/// </summary>
		public static GameObject Instantiate(GameObject original) => Scene.Copy(original);

		/// <summary>
		/// The rotation is ignored here; Unity applies it to the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Scene.Copy(original);
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// Removal is immediate here, whereas Unity destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy(GameObject obj) => Scene.Remove(obj);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		bool active = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (value)
				foreach (var behaviour in Scene.Hierarchy(this).SelectMany(o => o.components).OfType<Behaviour>())
					behaviour.Wake();
		}

		/// <summary>
		/// Neither Awake nor OnEnable runs when the component is added; OnEnable waits for the next
		/// Step or for enabled being set. Unity calls both at once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		/// <summary>
		/// The options are ignored. With RequireReceiver, Unity logs an error when no method
		/// answers; this stub stays silent.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (var component in components.ToList())
				Scene.Call(component, methodName, value);
		}

		public static GameObject Find(string name) => Scene.Live().FirstOrDefault(o => o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Scene.Live().FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.Live().Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward = new Vector3(0, 0, 1);
		public Transform parent;
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awake, started;

		public bool enabled
		{
			get => on;
			set { on = value; awake &= value; Wake(); }
		}

		// OnEnable, once each time the script becomes enabled on an active object in the scene.
		internal void Wake()
		{
			if (awake || !Scene.Running(this)) return;
			awake = true;
			Scene.Call(this, "OnEnable", null);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Console.WriteLine(message);

		public void StartCoroutine(string methodName)
		{
			var method = GetType().GetMethod(methodName, Scene.Any);
			Scene.Run(this, (IEnumerator)method.Invoke(this, Scene.Any, null, null, null));
		}
	}

	/// <summary>The host's side: the scene and its frames. Not part of Unity's API.</summary>
	public static class Scene
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new();
		static double time;

		/// <summary>Takes the object and its children out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject obj)
		{
			Remove(obj);
			return obj;
		}

		/// <summary>Runs one frame of the given seconds: OnEnable, Start, Update, then the coroutines.</summary>
		public static void Step(float seconds)
		{
			time += seconds * Time.timeScale;
			var scripts = Live().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			scripts.ForEach(b => b.Wake());
			foreach (var b in scripts.Where(b => !b.started && Running(b)))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (var b in scripts.Where(Running))
				Call(b, "Update", null);
			foreach (var r in routines.Where(r => r.at <= time).ToList())
			{
				routines.Remove(r);
				// Coroutines keep running while their object is inactive, as long as it is in the
				// scene; Unity stops them when the object is deactivated.
				if (r.owner.gameObject.inScene) Run(r.owner, r.routine);
			}
		}

		/// <summary>Empties the scene and sets the engine back as at launch.</summary>
		public static void Reset()
		{
			Clear();
			time = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			PlayerPrefs.values.Clear();
		}

		internal static void Clear()
		{
			objects.ForEach(o => o.inScene = false);
			objects.Clear();
			routines.Clear();
		}

		internal static bool Running(Behaviour b) => b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

		internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

		internal static IEnumerable<GameObject> Hierarchy(GameObject root) =>
			new[] { root }.Concat(root.transform.children.SelectMany(c => Hierarchy(c.gameObject)));

		internal static void Remove(GameObject obj)
		{
			foreach (var o in Hierarchy(obj))
			{
				o.inScene = false;
				objects.Remove(o);
			}
		}

		internal static void Call(Component target, string methodName, object value)
		{
			var method = target.GetType().GetMethod(methodName, Any);
			if (method != null)
				method.Invoke(target, Any, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// Copies the hierarchy into the scene; references inside it point at the copies.
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<object, object>();
			foreach (var o in Hierarchy(original))
			{
				var copy = new GameObject(o.name) { tag = o.tag };
				copy.SetActive(o.activeSelf);
				copy.components.Clear();
				map[o] = copy;
				foreach (var c in o.components)
				{
					var clone = c.Clone();
					clone.gameObject = copy;
					copy.components.Add(clone);
					map[c] = clone;
					if (clone is Transform t) t.children = new List<Transform>();
				}
			}
			foreach (var clone in map.Values.OfType<Component>())
			{
				if (clone is Transform t) t.SetParent(t.parent != null && map.TryGetValue(t.parent, out var p) ? (Transform)p : null);
				if (clone is Behaviour b) b.awake = b.started = false;
				for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(Any | BindingFlags.DeclaredOnly))
						if (field.GetValue(clone) is Object value && map.TryGetValue(value, out var inCopy))
							field.SetValue(clone, inCopy);
			}
			return (GameObject)map[original];
		}
	}
}
