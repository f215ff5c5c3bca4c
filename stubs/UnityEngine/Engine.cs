// The engine stand-in's heart: the object registry, the frame loop (touches, fixed steps with a
// physics step after each, Update, coroutines, LateUpdate, destroys), coroutines, cloning and
// scene loads through builders that the host program registers. Public members marked "host"
// are what the example and the tests use to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		private static List<GameObject> _objects = new List<GameObject>();
		private static List<Coroutine> _coroutines = new List<Coroutine>();
		private static List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		private static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		private static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static string _pendingScene;
		private static AsyncOperation _pendingOp;
		private static float _fixedAccumulator;
		internal static bool MakingAsset;
		internal static int FrameCount;

		/// <summary>host: the builder that makes a scene's objects when it is loaded.</summary>
		public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }

		/// <summary>host: a prefab, that is a GameObject outside the scene that Instantiate copies.</summary>
		public static GameObject NewPrefab(string name, Transform parent = null)
		{
			MakingAsset = true;
			try
			{
				GameObject go = new GameObject(name);
				if (parent != null) go.transform.SetParent(parent, false);
				return go;
			}
			finally { MakingAsset = false; }
		}

		/// <summary>host: loads a scene at once, as the first scene of a run.</summary>
		public static void LoadFirstScene(string name) { LoadLevel(name); DoPendingLoad(); }

		/// <summary>host: runs frames.</summary>
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }

		/// <summary>host: forgets every object, scene builder, coroutine and time, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in _objects.ToList()) DestroyNow(g);
			_objects.Clear(); _coroutines.Clear(); _destroys.Clear(); _scenes.Clear();
			_pendingScene = null; _pendingOp = null; _fixedAccumulator = 0;
			Time.timeScale = 1; Time.time = 0; Time.fixedDeltaTime = 0.02f; FrameCount = 0;
			Application.loadedLevelName = "";
			Input.Clear();
			Physics2D.Clear();
		}

		public static void Frame()
		{
			FrameCount++;
			Input.BeginFrame();
			RunStarts();
			_fixedAccumulator += Time.deltaTime;
			while (Time.fixedDeltaTime > 0 && _fixedAccumulator >= Time.fixedDeltaTime)
			{
				_fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Time.fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Behaviours()) if (mb.isActiveAndEnabled && mb._started) Call(mb, "FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.isActiveAndEnabled && mb._started) Call(mb, "Update");
			// Time.time moves on only after the fixed steps and Update, so Update reads the
			// previous frame's total. Unity advances Time.time before the frame's updates.
			Time.time += Time.deltaTime;
			foreach (AudioSource a in Live().SelectMany(g => g._components).OfType<AudioSource>()) a.Advance(Time.deltaTime);
			foreach (Coroutine c in _coroutines.ToList()) if (!c._done && Ready(c)) Step(c);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.isActiveAndEnabled && mb._started) Call(mb, "LateUpdate");
			foreach (var d in _destroys.ToList())
				if (d.Value <= Time.time) { _destroys.Remove(d); DestroyNow(d.Key); }
			DoPendingLoad();
			Input.EndFrame();
		}

		private static void RunStarts()
		{
			List<MonoBehaviour> due;
			while ((due = Behaviours().Where(mb => !mb._started && mb.isActiveAndEnabled).ToList()).Count > 0)
				foreach (MonoBehaviour mb in due) { mb._started = true; Call(mb, "Start"); }
		}

		internal static IEnumerable<GameObject> Live() { return _objects.Where(g => !g._destroyed).ToList(); }
		private static List<MonoBehaviour> Behaviours()
		{
			return _objects.Where(g => !g._destroyed).SelectMany(g => g._components).OfType<MonoBehaviour>().Where(m => !m._destroyed).ToList();
		}
		internal static IEnumerable<Object> FindObjectsOfType(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type)) return Live().Where(g => g.activeInHierarchy).Cast<Object>();
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).Cast<Object>();
		}
		internal static void Register(GameObject go) { _objects.Add(go); }

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			string key = type.FullName + "." + name + (value == null ? "" : "/1");
			MethodInfo m;
			if (_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name) continue;
					int n = mi.GetParameters().Length;
					if (n == 0 && m == null) m = mi;
					if (n == 1 && value != null) { m = mi; break; }
				}
			}
			return _methods[key] = m;
		}

		/// <summary>Calls a method by name, any access, with or without the value; an IEnumerator result becomes a coroutine.</summary>
		internal static bool Call(Component c, string name, object value = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name, value);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go._components.ToList())
				if (!c._destroyed && c is MonoBehaviour && Call(c, name, value)) any = true;
			return any;
		}

		internal static void LogException(Exception e)
		{
			string where = (e.StackTrace ?? "").Split('\n').FirstOrDefault() ?? "";
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where.Trim());
		}

		// ---- lifecycle ----

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !c.gameObject.activeInHierarchy) return;
			mb._awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb._destroyed) Call(mb, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (GameObject g in go.SelfAndDescendants(false).ToList())
				foreach (MonoBehaviour mb in g._components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive)
					{
						if (!mb._awoken) { mb._awoken = true; Call(mb, "Awake"); }
						if (mb.enabled) Call(mb, "OnEnable");
					}
					else
					{
						if (mb.enabled && mb._awoken) Call(mb, "OnDisable");
						foreach (Coroutine c in mb._coroutines.ToList()) EndCoroutine(c);
					}
				}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null)) _destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj._destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform._children.ToList()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go._components.ToList())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb._awoken && !go._asset)
					{
						if (active && mb.enabled) Call(mb, "OnDisable");
						Call(mb, "OnDestroy");
					}
					EndAll(c);
					c._destroyed = true;
				}
				if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
				go._destroyed = true;
				_objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// A destroyed component gets only OnDestroy here. Unity first calls OnDisable when
				// the behaviour is enabled on an active object.
				if (comp is MonoBehaviour && ((MonoBehaviour)comp)._awoken) Call(comp, "OnDestroy");
				EndAll(comp);
				comp._destroyed = true;
				comp.gameObject._components.Remove(comp);
				return;
			}
			obj._destroyed = true;
		}

		private static void EndAll(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) foreach (Coroutine co in mb._coroutines.ToList()) EndCoroutine(co);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { _owner = owner, _methodName = methodName };
			c._stack.Push(routine);
			owner._coroutines.Add(c);
			_coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void EndCoroutine(Coroutine c)
		{
			c._done = true;
			c._owner._coroutines.Remove(c);
			_coroutines.Remove(c);
		}

		private static bool Ready(Coroutine c)
		{
			object w = c._wait;
			if (w is WaitForSeconds) return Time.time >= c._until;
			if (w is Coroutine) return ((Coroutine)w)._done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			// Every other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included,
			// resumes on the next frame's coroutine pass. Unity resumes WaitForEndOfFrame at the
			// end of the same frame and WaitForFixedUpdate after the next fixed step.
			return FrameCount > c._frame;
		}

		private static void Step(Coroutine c)
		{
			while (!c._done)
			{
				IEnumerator top = c._stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); EndCoroutine(c); return; }
				if (c._done) return;
				if (!more)
				{
					c._stack.Pop();
					if (c._stack.Count == 0) { EndCoroutine(c); return; }
					continue;
				}
				object w = top.Current;
				if (w is IEnumerator) { c._stack.Push((IEnumerator)w); continue; }
				c._wait = w;
				c._frame = FrameCount;
				if (w is WaitForSeconds) c._until = Time.time + ((WaitForSeconds)w).seconds;
				return;
			}
		}

		internal static IEnumerator InvokeLater(MonoBehaviour mb, string method, float time, float repeat)
		{
			yield return new WaitForSeconds(time);
			do
			{
				Call(mb, method);
				if (repeat >= 0) yield return new WaitForSeconds(repeat);
			} while (repeat >= 0);
		}

		// ---- scenes ----

		internal static AsyncOperation LoadLevel(string name)
		{
			_pendingScene = name;
			_pendingOp = new AsyncOperation();
			return _pendingOp;
		}

		private static void DoPendingLoad()
		{
			if (_pendingScene == null) return;
			string name = _pendingScene;
			AsyncOperation op = _pendingOp;
			_pendingScene = null;
			Action builder;
			if (!_scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				op.isDone = true;
				return;
			}
			foreach (GameObject g in _objects.Where(g => g.transform._parent == null && !g._keep).ToList()) DestroyNow(g);
			_destroys.RemoveAll(d => d.Key._destroyed);
			Application.loadedLevelName = name;
			builder();
			op.isDone = true;
			Debug.Log("Scene loaded: " + name);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (GameObject g in copy.SelfAndDescendants(true).ToList()) Register(g);
			foreach (GameObject g in copy.SelfAndDescendants(true).ToList())
				foreach (Component c in g._components.ToList()) if (!c._destroyed) Added(c);
			return map[original];
		}

		private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.layer = src.layer;
			go._active = src._active;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform._children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform._parent = go.transform;
				go.transform._children.Add(cc.transform);
			}
			go._asset = false;
			return go;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "_parent" || f.Name == "_children" || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		/// <summary>The field types a saved object keeps: values, strings, engine types, objects, [Serializable] classes, and arrays and lists of those.</summary>
		private static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.Assembly == typeof(Object).Assembly || t.IsSerializable;
		}

		private static object MapValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(MapValue(e, map));
				return n;
			}
			// Instances of [Serializable] classes fall through here, even inside copied arrays and
			// lists, so the clone shares them with the original. Unity's Instantiate gives the
			// clone its own copies.
			return v;
		}
	}
}
