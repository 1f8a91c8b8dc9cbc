// The host part of the Unity engine stand-in: what the engine does around the scripts. It keeps the objects,
// loads scenes through builders that the start registers, runs the frame step (Start, a plain physics step
// with sphere triggers, Update, coroutines, timers, the pending level load), feeds input for one frame and
// sends messages by name, as Unity does. Not the engine: no rendering, no sound, no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameTime = 1f / 30f;
		public static RuntimePlatform Platform;
		public static bool QuitRequested;

		internal static double clock, levelLoadClock;
		internal static float time { get { return (float)clock; } }
		internal static float levelLoadTime { get { return (float)levelLoadClock; } }
		internal static string[] layers = new string[32];
		internal static int screenWidth = 800, screenHeight = 480;

		static int frame;
		static bool building;
		static string pendingLoad;
		static int pendingLoadFrame;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> built = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>>();
		static HashSet<long> overlapping = new HashSet<long>();
		static readonly Dictionary<Collider, int> colliderIds = new Dictionary<Collider, int>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static Host() { Reset(); }

		/// <summary>Destroys every object and returns the host to a fresh start, PlayerPrefs in memory only.</summary>
		public static void Reset()
		{
			foreach (GameObject go in new List<GameObject>(objects)) DestroyTree(go);
			objects.Clear();
			scenes.Clear();
			coroutines.Clear();
			timers.Clear();
			overlapping.Clear();
			colliderIds.Clear();
			pendingLoad = null;
			clock = levelLoadClock = 0;
			frame = 0;
			layers = new string[32];
			layers[0] = "Default";
			screenWidth = 800;
			screenHeight = 480;
			Platform = RuntimePlatform.WindowsPlayer;
			QuitRequested = false;
			PlayerPrefs.Load(null);
			Input.ClearFrame();
			Input.axes.Clear();
			Input.mousePosition = Vector3.zero;
			Random.generator = new System.Random(1);
			Social.Reset();
			SmartIAP.Reset();
			AdColony.Reset();
		}

		public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.Load(value); } }
		public static void SetLayer(int index, string layerName) { layers[index] = layerName; }
		public static void SetScreen(int width, int height) { screenWidth = width; screenHeight = height; }
		public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; }

		// Input for the next frame only; an axis stays until it is set again.
		public static void MouseUp(Vector3 screenPosition) { Input.mousePosition = screenPosition; Input.mouseUp = true; }
		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }
		public static void Touches(params Touch[] touches) { Input.frameTouches = touches; }
		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		public static void After(float seconds, Action action) { timers.Add(new KeyValuePair<double, Action>(clock + seconds, action)); }

		/// <summary>Takes the object and its children out of the scene: an asset that Instantiate copies.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Scripts())
				if (mb.awoken && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationPause", paused);
		}

		/// <summary>Loads a scene now: the last scene's objects go, but those kept by DontDestroyOnLoad.</summary>
		public static void LoadScene(string sceneName)
		{
			pendingLoad = null;
			foreach (GameObject go in new List<GameObject>(objects))
				if (!go.destroyed && go.transform.parent == null && !go.kept && !go.prefab) DestroyTree(go);
			levelLoadClock = clock;
			building = true;
			built.Clear();
			try { scenes[sceneName](); }
			finally { building = false; }
			// As with a loaded scene, what the builder made wakes only once the whole scene is there.
			foreach (GameObject go in new List<GameObject>(built))
				foreach (Component c in new List<Component>(go.components))
					if (c is MonoBehaviour) Wake((MonoBehaviour)c);
			Console.WriteLine("[scene] " + sceneName + " loaded");
		}

		internal static void RequestLoad(string sceneName) { pendingLoad = sceneName; pendingLoadFrame = frame; }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>One frame: Start, physics and triggers, Update, coroutines, timers, a pending level load.</summary>
		public static void Step()
		{
			frame++;
			clock += FrameTime;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
			{
				if (!Runnable(mb) || mb.started) continue;
				mb.started = true;
				IEnumerator routine = Send(mb, "Start") as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, "Start");
			}
			Physics();
			// No FixedUpdate, LateUpdate or OnGUI is sent here, unlike Unity, which calls them
			// each frame or each fixed step.
			foreach (MonoBehaviour mb in scripts)
				if (Runnable(mb) && mb.started) Send(mb, "Update");
			foreach (Coroutine c in new List<Coroutine>(coroutines))
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (frame >= c.readyFrame && clock + 1e-4 >= c.readyTime) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (KeyValuePair<double, Action> timer in new List<KeyValuePair<double, Action>>(timers))
			{
				if (clock + 1e-4 < timer.Key) continue;
				timers.Remove(timer);
				try { timer.Value(); }
				catch (Exception e) { Console.WriteLine(e); }
			}
			if (pendingLoad != null && frame > pendingLoadFrame) LoadScene(pendingLoad);
			Input.ClearFrame();
		}

		static bool Runnable(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (!go.prefab)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		// Rigidbodies move by their velocity; colliders are spheres, and a pair that starts to overlap sends
		// OnTriggerEnter to the scripts of both objects (disabled ones too, as Unity does).
		static void Physics()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in objects)
			{
				if (go.prefab || !go.activeInHierarchy) continue;
				Rigidbody body = go.GetComponent<Rigidbody>();
				// A body moves by its velocity once per frame of FrameTime. There is no gravity,
				// no drag and no fixed 0.02 s step, unlike Unity, where a Rigidbody falls by
				// default and moves in fixed physics steps.
				if (body != null && !body.isKinematic) go.transform.position = go.transform.position + body.velocity * FrameTime;
				Collider collider = go.GetComponent<Collider>();
				if (collider != null) colliders.Add(collider);
			}
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < colliders.Count; i++)
			{
				Collider a = colliders[i];
				Vector3 pa = a.transform.position;
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider b = colliders[j];
					float reach = a.radius + b.radius;
					// Any two overlapping colliders count, with no isTrigger flag, Rigidbody or
					// layer check, and there are no solid collisions, OnTriggerStay or
					// OnTriggerExit. Unity sends trigger messages only when one collider is a
					// trigger and one of the objects has a Rigidbody.
					if ((pa - b.transform.position).sqrMagnitude >= reach * reach) continue;
					long ia = Id(a), ib = Id(b);
					long key = Math.Min(ia, ib) << 32 | Math.Max(ia, ib);
					now.Add(key);
					if (!overlapping.Contains(key)) entered.Add(new Collider[] { a, b });
				}
			}
			overlapping = now;
			foreach (Collider[] pair in entered)
			{
				if (!pair[0].gameObject.activeInHierarchy || !pair[1].gameObject.activeInHierarchy) continue;
				SendToAll(pair[0].gameObject, "OnTriggerEnter", pair[1]);
				SendToAll(pair[1].gameObject, "OnTriggerEnter", pair[0]);
			}
		}

		static int Id(Collider c)
		{
			int id;
			if (!colliderIds.TryGetValue(c, out id)) colliderIds[c] = id = colliderIds.Count + 1;
			return id;
		}

		static void SendToAll(GameObject go, string message, object argument)
		{
			foreach (Component c in new List<Component>(go.components))
				if (c is MonoBehaviour && !c.destroyed) Send((MonoBehaviour)c, message, argument);
		}

		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			string key = type.FullName + ":" + methodName;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == methodName) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// Calls a message by name; an exception in a script is printed and the frame goes on, as in Unity.
		static object Send(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo method = FindMethod(mb.GetType(), message);
			if (method == null) return null;
			try { return method.Invoke(mb, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); return null; }
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building) built.Add(go);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (building || mb.awoken || mb.destroyed || mb.gameObject.prefab || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Send(mb, "Awake");
			if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
		}

		internal static void Added(MonoBehaviour mb) { Wake(mb); }

		internal static void Enabled(MonoBehaviour mb)
		{
			if (!mb.awoken) Wake(mb);
			else if (!building && !mb.gameObject.prefab && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		internal static void Activated(GameObject go)
		{
			if (building || go.prefab) return;
			foreach (Component c in new List<Component>(go.components))
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (!mb.awoken) Wake(mb);
				else if (mb.enabled) Send(mb, "OnEnable");
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Activated(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { Console.WriteLine(e); c.done = true; return; }
			// Only WaitForSeconds holds a coroutine past the next frame. Any other yielded value,
			// a nested coroutine included, resumes it one frame later, whereas Unity waits for a
			// nested coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.readyFrame = frame + 1;
			c.readyTime = wait == null ? 0f : (float)(clock + wait.seconds);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && (methodName == null || c.methodName == methodName)) c.done = true;
		}

		internal static Object Find(Type type)
		{
			foreach (GameObject go in objects)
			{
				if (go.prefab || go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		internal static void Keep(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}

		internal static void Destroy(Object o)
		{
			// Destroying takes effect at once and sends no OnDisable or OnDestroy. Unity destroys
			// at the end of the frame, after sending those messages.
			if (!o) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				DestroyTree(go);
				return;
			}
			Component c = o as Component;
			if (c != null) { c.owner.components.Remove(c); c.destroyed = true; }
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) DestroyTree(child.gameObject);
			objects.Remove(go);
		}

		// Copies the whole GameObject hierarchy; references inside it point at the copies, as in Unity.
		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = Clone(source, map, made, source.name + "(Clone)");
			foreach (Object copy in map.Values)
				if (copy is Component && !(copy is Transform)) Remap((Component)copy, map);
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			foreach (GameObject go in made)
				foreach (Component c in new List<Component>(go.components))
					if (c is MonoBehaviour) Wake((MonoBehaviour)c);
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map, List<GameObject> made, string cloneName)
		{
			GameObject go = new GameObject(cloneName);
			made.Add(go);
			go.active = source.active;
			go.layer = source.layer;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.ShallowCopy();
				copy.owner = go;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null) mb.awoken = mb.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform)
				Clone(child.gameObject, map, made, child.name).transform.SetParentLocal(go.transform);
			return go;
		}

		static void Remap(Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object value = f.GetValue(copy);
					Object reference = value as Object;
					Object mapped;
					// Only fields that hold an Object or an array of Objects are pointed at the
					// copies, so a List of Objects keeps referring to the originals. Unity also
					// remaps references inside serialized lists.
					if (!ReferenceEquals(reference, null) && map.TryGetValue(reference, out mapped)) f.SetValue(copy, mapped);
					Object[] array = value as Object[];
					if (array == null) continue;
					Array remapped = Array.CreateInstance(f.FieldType.GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
						remapped.SetValue(!ReferenceEquals(array[i], null) && map.TryGetValue(array[i], out mapped) ? mapped : array[i], i);
					f.SetValue(copy, remapped);
				}
			}
		}
	}
}
