// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour and MonoBehaviour.
// A plain replacement so that the game's scripts run without Unity; no rendering, no rotation or scale maths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		static bool isNull(Object o) { return ReferenceEquals(o, null) || !o.alive; }

		// a destroyed object counts as null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			if (isNull(a) || isNull(b)) return isNull(a) && isNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.clone(original, position, rotation);
		}
		public static void Destroy(Object o) { Engine.destroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true, kept, asset;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			attach(transform);
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy
		{
			get { return activeSelf && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}
		internal GameObject root { get { return ReferenceEquals(transform.parent, null) ? this : transform.parent.gameObject.root; } }
		internal IEnumerable<GameObject> tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.tree()) yield return go;
		}

		internal void attach(Component c) { c.gameObject = this; components.Add(c); }

		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value && !asset) Engine.wake(this);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}
		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			attach(c);
			if (!asset && !Engine.loading) Engine.wake(this);
			return c;
		}

		static IEnumerable<GameObject> found { get { return Engine.objects.Where(go => go.alive && go.activeInHierarchy); } }
		public static GameObject Find(string name) { return found.FirstOrDefault(go => go.name == name); }
		/// <summary>
		/// A tag that no object carries gives null here, while Unity throws instead when the tag
		/// itself is not defined in its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return found.FirstOrDefault(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return found.Where(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool alive { get { return !destroyed && gameObject.alive; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		// Unity 4's shortcuts
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class Transform : Component
	{
		internal Vector3 local;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// World position is the parent's position plus the local offset, ignoring the parent's
			// rotation and scale, which Unity applies to the local position.
			get { return ReferenceEquals(parentTransform, null) ? local : parentTransform.position + local; }
			set { local = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position; }
		}
		// setting the parent keeps the world position
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null)) value.children.Add(this);
				position = world;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Moves along world axes, unlike Unity's Translate, which by default moves along the
		/// object's own rotated axes.
		/// </summary>
		public void Translate(Vector3 translation) { local += translation; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.schedule(this, methodName, null, time); }
		public void CancelInvoke(string methodName)
		{
			Engine.timers.RemoveAll(t => t.target == this && t.method == methodName);
		}
		public void StartCoroutine(IEnumerator routine)
		{
			if (alive) Engine.resume(this, routine);
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
