// Stand-in for the Unity engine: the player loop that a host drives (scenes, frames, messages, Invoke and
// coroutines, Instantiate, Destroy and level loads). Not part of Unity's API; the example and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// where the engine prints what happens: sounds, animations, URLs, logs, level loads, exceptions
		public static Action<string> output = Console.WriteLine;
		public static bool stopped { get; private set; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		internal class Timer { public MonoBehaviour target; public string method; public IEnumerator routine; public double due; }
		internal static List<Timer> timers = new List<Timer>();
		static List<Object> doomed = new List<Object>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int pendingLevel = -1;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void say(string line) { output(line); }

		// a fresh start: every object gone, kept ones too, no scenes, PlayerPrefs empty
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); timers.Clear(); doomed.Clear(); scenes.Clear();
			pendingLevel = -1; stopped = false; loading = false;
			Time.frames = 0; Time.levelStart = 0;
			PlayerPrefs.prefs.Clear(); PlayerPrefs.file = null;
			Input.next(); GUI.clear(); Physics2D.contacts.Clear();
			TouchScreenKeyboard.open = null;
			Random.seed = 0;
		}

		// scenes in build order: the index is Application.loadedLevel
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static int sceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		// a prefab: an object out of the scene, that only Instantiate brings in
		public static T Prefab<T>(T o) where T : Object
		{
			GameObject go = o as GameObject ?? ((Component)(Object)o).gameObject;
			foreach (GameObject part in go.tree()) { part.asset = true; objects.Remove(part); }
			return o;
		}

		// the first scene: no OnLevelWasLoaded, as in Unity
		public static void Start(string scene) { load(sceneIndex(scene), false); }

		static void load(int index, bool message)
		{
			if (index < 0 || index >= scenes.Count) { say("no such level: " + index); return; }
			foreach (GameObject go in objects.ToList())
				if (!go.root.kept) { go.destroyed = true; objects.Remove(go); }
			timers.RemoveAll(t => !t.target.alive);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.levelStart = Time.frames;
			say("level: " + scenes[index].Key);
			loading = true;
			try { scenes[index].Value(); } finally { loading = false; }
			foreach (GameObject go in objects.ToList()) wake(go);
			if (message) send("OnLevelWasLoaded", index);
		}

		// Awake, once, on the scripts of an active object and its active children
		internal static void wake(GameObject root)
		{
			foreach (GameObject go in root.tree())
				if (go.alive && go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
						if (!mb.awoken && mb.alive) { mb.awoken = true; call(mb, "Awake"); }
		}

		// a message to every enabled script of the active objects, oldest first; Start once, before the others
		internal static void send(string message, params object[] args)
		{
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (!mb.alive || !mb.enabled || !go.activeInHierarchy) continue;
					if (message == "Start")
					{
						if (mb.started) continue;
						mb.started = true;
					}
					else if (!mb.started && message != "OnLevelWasLoaded" && message != "OnApplicationQuit") continue;
					call(mb, message, args);
				}
		}

		internal static void sendTo(GameObject go, string message, object arg)
		{
			if (!go.alive || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (mb.alive) call(mb, message, arg);
		}

		// a message or an Invoke by name, private or public; a script's exception is printed, as Unity's console does
		internal static void call(MonoBehaviour target, string name, params object[] args)
		{
			string key = target.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { exception(target.GetType().Name + "." + name, e.InnerException); }
		}

		static void exception(string where, Exception e)
		{
			say("exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}

		static double clock { get { return Time.frames * (double)Time.deltaTime; } }

		internal static void schedule(MonoBehaviour target, string method, IEnumerator routine, float seconds)
		{
			timers.Add(new Timer { target = target, method = method, routine = routine, due = clock + seconds });
		}

		// a coroutine runs to its next yield: WaitForSeconds waits game time, anything else a frame
		internal static void resume(MonoBehaviour target, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext()) return;
			}
			catch (Exception e) { exception(target.GetType().Name + " coroutine", e); return; }
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			schedule(target, null, routine, wait != null ? wait.seconds : Time.deltaTime);
		}

		static void runTimers()
		{
			double now = clock + 1e-6;
			while (true)
			{
				Timer next = null;
				foreach (Timer t in timers) if (t.due <= now && (next == null || t.due < next.due)) next = t;
				if (next == null) return;
				timers.Remove(next);
				if (!next.target.alive) continue;
				if (next.routine != null) resume(next.target, next.routine);
				else call(next.target, next.method);
			}
		}

		// one frame: FixedUpdate, a physics step, Update, due Invokes and coroutines, OnGUI, the destroy queue,
		// then a pending level load
		public static void Frame()
		{
			if (stopped) return;
			send("Start");
			send("FixedUpdate");
			Physics2D.step();
			send("Start");
			send("Update");
			runTimers();
			GUI.begin();
			send("OnGUI");
			GUI.end();
			foreach (Object o in doomed)
			{
				GameObject go = o as GameObject;
				if (ReferenceEquals(go, null)) { Component c = (Component)o; c.gameObject.components.Remove(c); continue; }
				if (!ReferenceEquals(go.transform.parent, null)) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject part in go.tree()) objects.Remove(part);
			}
			doomed.Clear();
			Time.frames++;
			Input.next();
			if (pendingLevel >= 0 && !stopped)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				load(level, true);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !stopped; i++) Frame();
		}

		// the host's text into the open on-screen keyboard, then done
		public static bool Type(string text)
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.open;
			if (keyboard == null) return false;
			keyboard.text = text;
			keyboard.done = true;
			TouchScreenKeyboard.open = null;
			return true;
		}

		// the end of the program: OnApplicationQuit, then PlayerPrefs written
		public static void Stop()
		{
			if (stopped) return;
			send("OnApplicationQuit");
			PlayerPrefs.Save();
			stopped = true;
		}

		internal static void destroy(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null) foreach (GameObject part in go.tree()) part.destroyed = true;
			else o.destroyed = true;
			doomed.Add(o);
		}

		// Instantiate: the original's GameObject cloned with its children and components; references that point
		// inside the original's hierarchy point at the clone's counterparts
		internal static Object clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						if (t != typeof(MonoBehaviour))
							foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
								f.SetValue(pair.Value, mapped(f.GetValue(pair.Key), map));
			if (!loading) wake(copy);
			return map[original];
		}

		static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.local = source.transform.local;
			go.transform.rotation = source.transform.rotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					go.attach(n);
					map[c] = n;
				}
			foreach (Transform child in source.transform.children) copyTree(child.gameObject, go.transform, map);
			return go;
		}

		static object mapped(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
			IList list = value as IList;
			if (list == null || !value.GetType().IsGenericType || !typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) return value;
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) copy.Add(mapped(item, map));
			return copy;
		}
	}
}
