// Stand-in for the engine's player loop: not an engine API but the part the engine itself runs.
// The host (host/) and the tests drive it: they register scene builders, load a scene and call
// Frame() for each frame of 1/30 s. Per frame, in creation order: Start (once, before the first
// update), FixedUpdate and a physics step, Update, coroutines, LateUpdate, OnGUI; then the
// objects destroyed this frame go, asked-for scenes load and services' answers that are due arrive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		static readonly Dictionary<string, MethodInfo> lifecycle = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, MethodInfo> receivers = new Dictionary<string, MethodInfo>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool building;
		static float fixedTime;

		// Exceptions thrown by scripts: logged and passed over, as the engine does.
		public static readonly List<Exception> exceptions = new List<Exception>();
		public static bool quitRequested;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Moves objects made by a scene builder out of the scene, as prefab originals.
		public static void MakePrefab(GameObject prefab)
		{
			foreach (Transform t in prefab.transform.Descendants())
			{
				GameObject go = t.gameObject;
				go.inScene = false;
				objects.Remove(go);
				foreach (Component c in go.components)
					if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			}
		}

		// Runs a service's answer at the end of the first frame that many real seconds from now.
		public static void Later(float seconds, Action answer)
		{
			later.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds - 1e-4f, answer));
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects; }

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			go.live = !building && go.activeInHierarchy;
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !c.gameObject.inScene) return;
			behaviours.Add(mb);
			if (!building && c.gameObject.live) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && mb.gameObject.live && !mb.destroyed) Call(mb, "OnEnable");
		}

		// Tells the scripts of this object and of those below it about a change of activation.
		internal static void Refresh(GameObject root)
		{
			if (building || !root.inScene) return;
			foreach (Transform t in root.transform.Descendants()) UpdateLive(t.gameObject);
		}

		static void UpdateLive(GameObject go)
		{
			bool now = go.inScene && !go.destroyed && go.activeInHierarchy;
			if (now == go.live) return;
			go.live = now;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (go.live != now) break;
				if (now) Wake(mb);
				else if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.awoken && mb.gameObject.live && !mb.destroyed) Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
		}

		// ---- frames ----

		public static void Frame()
		{
			Time.frameCount++;
			// Time moves on by exactly one frame of 1/30 s, scaled by timeScale for Time.time.
			// realtimeSinceStartup counts the same unscaled 1/30 s each frame instead of reading
			// the wall clock as Unity does.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			float frameDelta = Time.deltaTime;

			RunStarts();
			fixedTime += frameDelta;
			// Physics steps at the frame length of 1/30 s, not Unity's default fixed timestep of
			// 0.02 s. With timeScale 1 that gives one FixedUpdate per frame, and with timeScale 0
			// none. The 1e-5 slack keeps float drift from skipping a step.
			while (fixedTime >= FrameTime - 1e-5f)
			{
				fixedTime -= FrameTime;
				Time.deltaTime = FrameTime;
				Phase("FixedUpdate");
				Physics.Simulate(FrameTime);
				Time.deltaTime = frameDelta;
			}
			RunStarts();
			Phase("Update");
			RunCoroutines();
			Phase("LateUpdate");
			GUI.BeginFrame();
			Phase("OnGUI");
			EndOfFrame();
			Input.EndFrame();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.live && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, "Start");
				}
		}

		static void Phase(string method)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.enabled && mb.gameObject.live && !mb.destroyed) Call(mb, method);
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			while (pendingLoads.Count > 0)
			{
				KeyValuePair<string, bool> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				LoadNow(load.Key, load.Value);
			}
			foreach (KeyValuePair<float, Action> answer in later.ToArray())
				if (answer.Key <= Time.realtimeSinceStartup)
				{
					later.Remove(answer);
					answer.Value();
				}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				RemoveComponent(c);
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Transform t in go.transform.Descendants())
			{
				foreach (Component c in t.gameObject.components.ToArray()) RemoveComponent(c);
				t.gameObject.destroyed = true;
				t.gameObject.live = false;
				objects.Remove(t.gameObject);
			}
		}

		static void RemoveComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.enabled && mb.gameObject.live) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			if (mb != null) behaviours.Remove(mb);
		}

		// ---- scenes ----

		internal static void RequestLoad(string name, bool additive)
		{
			pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		static void LoadNow(string name, bool additive)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
				Application.loadedLevelName = name;
			}
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray()) UpdateLive(go);
		}

		// Removes every object, coroutine and pending load, and sets time back: a fresh start.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingLoads.Clear();
			later.Clear();
			exceptions.Clear();
			quitRequested = false;
			fixedTime = 0;
			Physics.Reset();
			Time.Reset();
			Input.EndFrame();
			Application.loadedLevelName = string.Empty;
		}

		// ---- instantiation ----

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			bool wasBuilding = building;
			building = true;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) Remap(pair.Value, map);
			}
			finally { building = wasBuilding; }
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Refresh(copy);
			return copy;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// The copy is shallow, so arrays, lists and other reference fields are shared with
				// the source, and private fields keep their values. Unity's Instantiate instead
				// duplicates serialized arrays and lists and gives fields it does not serialize
				// their initial values.
				Component copy = (Component)memberwiseClone.Invoke(c, null);
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null) { mb.awoken = false; mb.started = false; }
				copy.Attach(go);
				go.components.Add(copy);
				Added(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children.ToArray())
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		// References to objects inside the copied tree point at their copies.
		static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
					Object value = f.GetValue(copy) as Object;
					Object mapped;
					// Only fields typed as a single Object are remapped. An array or list of
					// objects inside the copied tree still points at the source's objects, whereas
					// Unity remaps those too.
					if ((object)value != null && map.TryGetValue(value, out mapped)) f.SetValue(copy, mapped);
				}
		}

		// ---- calls, messages, coroutines ----

		static MethodInfo Lifecycle(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (lifecycle.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			lifecycle[key] = m;
			return m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Lifecycle(mb.GetType(), name);
			if (m != null) Invoke(mb, m, null);
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
			}
		}

		static void Fail(Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static MethodInfo Receiver(Type type, string name, object value, bool hasValue)
		{
			string key = type.FullName + ":" + name + ":" + (hasValue && value != null ? value.GetType().FullName : "");
			MethodInfo found;
			if (receivers.TryGetValue(key, out found)) return found;
			MethodInfo none = null;
			for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0 && none == null) none = m;
					if (p.Length == 1 && hasValue && value != null && p[0].ParameterType.IsInstanceOfType(value)) { found = m; break; }
				}
			found = found ?? none;
			receivers[key] = found;
			return found;
		}

		// Calls the method of that name on every script of the object, public or not, enabled or
		// not: the one taking the value where there is one, else the one taking nothing.
		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					MethodInfo m = Receiver(mb.GetType(), name, value, hasValue);
					if (m == null) continue;
					received = true;
					Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Fail(e); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator) { co.stack.Push((IEnumerator)yielded); continue; }
				// Any other yielded value, including a Coroutine returned by StartCoroutine,
				// resumes after Update of the next frame. A WaitForSeconds resumes once it is also
				// due. Unity instead waits for a yielded Coroutine to finish.
				co.resumeFrame = Time.frameCount + 1;
				WaitForSeconds wait = yielded as WaitForSeconds;
				co.resumeAt = wait != null ? Time.time + wait.seconds : 0;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && (co.owner.destroyed || !co.owner.gameObject.live)) co.done = true;
				if (!co.done && Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt - 1e-4f) Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}
	}

	public static class Time
	{
		static float mTimeScale = 1f;

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get { return mTimeScale; } set { mTimeScale = value; } }

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			realtimeSinceStartup = 0;
			frameCount = 0;
			mTimeScale = 1f;
		}
	}
}
