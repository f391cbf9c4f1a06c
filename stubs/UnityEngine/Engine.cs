// Stand-in-only: the part of the Unity engine that drives scripts (Unity is not available here).
// The host (the example and the tests) calls Engine.Step to run one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		internal static bool inFrame;

		// Clears the whole scene and the clocks: each test begins with a fresh world.
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			scene.Clear(); pendingStart.Clear(); started.Clear(); running.Clear(); destroyQueue.Clear();
			pendingLevel = null;
			Time.Reset();
			Physics.Reset();
			GUI.Reset();
			Input.Reset();
			Application.Reset();
			Resources.Reset();
		}

		// Runs one frame of the given length in seconds (scaled by Time.timeScale for scaled time).
		public static void Step(float seconds = 1f / 60f)
		{
			inFrame = true;
			Time.Advance(seconds);
			RunStarts();
			// FixedUpdate runs exactly once per Step, whatever the frame's length, whereas Unity
			// runs it zero or more times a frame, once per fixed timestep elapsed.
			Call("FixedUpdate");
			Physics.Simulate();
			Resume(y => y is WaitForFixedUpdate);
			RunStarts();
			Call("Update");
			Resume(y => !(y is WaitForFixedUpdate) && !(y is WaitForEndOfFrame));
			foreach (Animation animation in Object.FindObjectsOfType<Animation>()) animation.Advance(Time.deltaTime);
			Call("LateUpdate");
			// Every enabled camera of an active object renders once a frame, in depth order.
			foreach (Camera camera in Object.FindObjectsOfType<Camera>().OrderBy(c => c.depth)) camera.Render();
			// OnGUI gets one call per frame here, while Unity calls it several times a frame, once
			// per GUI event such as layout and repaint.
			Call("OnGUI");
			GUI.EndFrame();
			// Pending destroys take effect only after the cameras have rendered and OnGUI has run,
			// whereas Unity finishes them after the Update loop and before rendering.
			RunDestroys();
			Resume(y => y is WaitForEndOfFrame);
			RunDestroys();
			inFrame = false;
			if (pendingLevel != null) LoadLevelNow();
			Input.EndFrame();
		}

		public static void Run(float seconds, float frame = 1f / 60f)
		{
			for (float t = 0f; t < seconds - 1e-5f; t += frame) Step(frame);
		}

		// Makes a GameObject a prefab asset: out of the scene, copied into it by Instantiate.
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				scene.Remove(t.gameObject);
				t.gameObject.isAsset = true;
			}
			return go;
		}

		internal static void Register(GameObject go) { scene.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed && !g.isAsset).ToList(); }

		internal static void Awaken(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			CallOne(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) EnabledChanged(b, true);
		}

		internal static void EnabledChanged(Behaviour b, bool on)
		{
			if (on)
			{
				CallOne(b, "OnEnable");
				if (b is MonoBehaviour m && !started.Contains(m) && !pendingStart.Contains(m)) pendingStart.Add(m);
			}
			else CallOne(b, "OnDisable");
		}
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				GameObject g = t.gameObject;
				if (!ActiveBelow(t, go.transform)) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (nowActive)
					{
						if (!c.awoken) Awaken(c);
						else if (c is Behaviour b && b.enabled) EnabledChanged(b, true);
					}
					else
					{
						if (c is Behaviour b && b.enabled && c.awoken) EnabledChanged(b, false);
						if (c is MonoBehaviour m) m.StopAllCoroutines();
					}
				}
			}
		}

		static bool ActiveBelow(Transform t, Transform top)
		{
			for (; t != top; t = t.parentTransform) if (!t.gameObject.activeSelf) return false;
			return true;
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				MonoBehaviour[] batch = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour m in batch)
				{
					if (m.destroyed || started.Contains(m)) continue;
					if (!m.isActiveAndEnabled) continue;
					started.Add(m);
					CallOne(m, "Start");
				}
			}
		}

		static void Call(string method)
		{
			foreach (GameObject go in scene.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m && !m.destroyed && m.enabled && started.Contains(m) && go.activeInHierarchy)
						CallOne(m, method);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= Math.Max(args, 0) && !mi.IsGenericMethod)
					.OrderByDescending(mi => mi.GetParameters().Length).FirstOrDefault();
			methodCache[key] = found;
			return found;
		}

		static bool CallOne(Component c, string method, object arg = null, bool withArg = false)
		{
			MethodInfo mi = FindMethod(c.GetType(), method, withArg ? 1 : 0);
			if (mi == null) return false;
			object[] args = mi.GetParameters().Length == 1 ? new[] { arg } : new object[0];
			try
			{
				object result = mi.Invoke(c, args);
				if (result is IEnumerator e && c is MonoBehaviour m) StartCoroutine(m, e, method);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
			}
			return true;
		}

		internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets.ToList())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && (c is MonoBehaviour) && CallOne(c, method, value, value != null)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine(owner, routine, name);
			owner.coroutines.Add(co);
			co.Advance();
			if (!co.done) running.Add(co);
			return co;
		}

		static void Resume(Func<object, bool> phase)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done || co.owner.destroyed) { co.Stop(); continue; }
				if (!phase(co.waitingFor) || !co.Ready()) continue;
				co.Advance();
			}
			running.RemoveAll(c => c.done);
		}

		// Destroy
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			// Outside a frame, a zero delay destroys the object before this returns, while Unity
			// always defers destruction until after the current Update loop.
			if (!inFrame && delay <= 0f) { obj.DestroyNow(); return; }
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (var entry in destroyQueue.ToArray())
			{
				if (entry.Value > Time.time + 1e-5f) continue;
				destroyQueue.Remove(entry);
				if (Object.IsAlive(entry.Key)) entry.Key.DestroyNow();
			}
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy) ActiveChanged(go, false);
			foreach (Transform child in go.transform.children.ToArray()) DestroyGameObject(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken) CallOne(c, "OnDestroy");
				c.destroyed = true;
			}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			go.destroyed = true;
			scene.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Transform) { DestroyGameObject(c.gameObject); return; }
			if (c is Behaviour b && b.enabled && c.awoken && c.gameObject.activeInHierarchy) EnabledChanged(b, false);
			if (c is MonoBehaviour m) m.StopAllCoroutines();
			if (c.awoken) CallOne(c, "OnDestroy");
			c.destroyed = true;
			c.owner.components.Remove(c);
		}

		static void LoadLevelNow()
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyGameObject(go);
			pendingLevel = null;
			Time.timeSinceLevelLoad = 0f;
			Send(SceneObjects(), "OnLevelWasLoaded", Application.loadedLevel, SendMessageOptions.DontRequireReceiver);
		}

		// Instantiate: copies the hierarchy and points references inside it at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				if (original is ScriptableObject) return CopyAsset(original);
				// Unity can Instantiate any Object, a Material or a Mesh too; here anything but a
				// GameObject, Component or ScriptableObject throws.
				throw new ArgumentException("Instantiate: not a GameObject or Component: " + original);
			}
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy) ActiveChanged(copy, true);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			copy.layer = source.layer; copy.tag = source.tag; copy.isStatic = source.isStatic;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.owner = copy;
				copy.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			copy.activeFlag = source.activeSelf;
			return copy;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && IsSerializable(f.FieldType))
						yield return f;
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			return t.IsValueType || t.IsSerializable;
		}

		internal static Object CopyAsset(Object asset)
		{
			Object copy = (Object)Activator.CreateInstance(asset.GetType(), true);
			CopyFields(asset, copy, new Dictionary<Object, Object>());
			copy.name = asset.name + "(Clone)";
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			// A null field value stays null in the copy, even for a field of a plain serializable
			// class, which Unity's serializer fills with a new default instance.
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (value is IList list)
			{
				IList nl = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) nl.Add(CopyValue(item, map));
				return nl;
			}
			if (value.GetType().IsValueType) return value;
			object copy = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
