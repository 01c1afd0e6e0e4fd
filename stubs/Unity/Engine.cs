// The stand-in's own host API (not Unity's): frames on virtual time, scripts' lifecycle called by name,
// coroutines, Invoke, deferred Destroy, Instantiate. Also stands in for UnityEngine.Time and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		public const float frame_time = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject>();   // live objects, creation order
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, double>> pending_destroys = new List<KeyValuePair<Object, double>>();
		internal static double time, real;
		internal static float delta;
		internal static int frame;
		// where Debug.Log/print write (Play may silence it); errors logged by scripts are kept in errors
		public static TextWriter log = Console.Out;
		public static List<string> errors = new List<string>();
		// hooks for other stand-in parts: called every frame after Update/coroutines/invokes, and at reset
		public static event Action on_step;
		public static event Action on_reset;

		internal class Invocation { public MonoBehaviour mb; public string method; public double at; public float repeat; }

		// the active scene's root objects, creation order
		public static List<GameObject> roots
		{
			get { return objects.FindAll(g => g.transform.parent == null && g.in_scene && !g.destroyed); }
		}

		public static void reset(string persistent_data_path)
		{
			// as when a scene unloads: every object goes, its scripts get OnDestroy
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) destroy_object(go, false);
			foreach (GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); scripts.Clear(); routines.Clear(); invokes.Clear(); pending_destroys.Clear();
			lock (WWW.pending) WWW.pending.Clear();
			time = real = delta = 0; frame = 0;
			Time.timeScale = 1;
			errors.Clear();
			Directory.CreateDirectory(persistent_data_path);
			Application.persistentDataPath = persistent_data_path;
			Application.has_quit = false;
			PlayerPrefs.load();
			Resources.clear();
			if (on_reset != null) on_reset();
		}

		// one frame of 1/30 virtual second
		public static void step()
		{
			// what a click or a test destroyed between frames is gone before the next frame, as at the end of the frame
			// Unity would have handled the click in (a reply that comes in this frame must not find it)
			destroy_due();
			WWW.wait_pending(frame_time);
			frame++;
			real += frame_time;
			delta = frame_time * Time.timeScale;
			time += delta;
			scripts.RemoveAll(s => s.destroyed);
			MonoBehaviour[] all = scripts.ToArray();
			foreach (MonoBehaviour mb in all)
				if (runnable(mb) && !mb.started) { mb.started = true; call(mb, "Start", null, false, true); }
			foreach (MonoBehaviour mb in all) if (runnable(mb) && mb.started) call(mb, "Update", null, false, false);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.mb.destroyed) { invokes.Remove(inv); continue; }
				if (inv.at > time + 1e-4f) continue;
				if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
				call(inv.mb, inv.method, null, false, true);
			}
			run_routines(false);
			foreach (MonoBehaviour mb in all) if (runnable(mb) && mb.started) call(mb, "LateUpdate", null, false, false);
			if (on_step != null) on_step();
			run_routines(true);
			destroy_due();
		}

		static void destroy_due()
		{
			foreach (var p in pending_destroys.ToArray())
				if (p.Value <= time + 1e-4f) { pending_destroys.Remove(p); destroy_now(p.Key, false); }
		}

		public static void run(float seconds)
		{
			double end = real + seconds;
			while (real < end - 1e-4f) step();
		}

		public static bool run_until(Func<bool> cond, float max_seconds)
		{
			double end = real + max_seconds;
			while (true)
			{
				if (cond()) return true;
				if (real >= end - 1e-4f) return false;
				step();
			}
		}

		// OnApplicationPause(bool) to every script, as when the app goes to the background and back
		public static void pause(bool paused)
		{
			foreach (MonoBehaviour mb in scripts.ToArray()) if (!mb.destroyed && mb.awoken) call(mb, "OnApplicationPause", paused, true, false);
		}

		static bool runnable(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.is_enabled && mb.go.activeInHierarchy; }

		// ---- types and methods by name ----
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		public static Type find_type(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			t = typeof(GameObject).Assembly.GetType("UnityEngine." + name);
			if (t == null)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					t = a.GetType(name);
					if (t != null) break;
				}
			if (t != null) types[name] = t;
			return t;
		}

		static Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
		// a method of a script by name, private too: with no parameter, or (one_param_ok) one parameter or none
		internal static MethodInfo find_method(Type type, string name, bool one_param_ok)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] m;
			if (!methods.TryGetValue(key, out m))
			{
				m = new MethodInfo[2];   // [0]: no parameter, [1]: one
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int n = mi.GetParameters().Length;
						if (mi.Name == name && n <= 1 && !mi.IsGenericMethodDefinition && m[n] == null) m[n] = mi;
					}
				methods[key] = m;
			}
			return one_param_ok ? m[1] ?? m[0] : m[0];
		}

		// calls a script's method by name (an IEnumerator result runs as a coroutine when start is set)
		internal static object call(MonoBehaviour mb, string method, object arg, bool has_arg, bool start)
		{
			MethodInfo m = find_method(mb.GetType(), method, has_arg);
			if (m == null) return null;
			object result = null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					args = new object[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
				}
				result = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			if (start && result is IEnumerator) start_coroutine(mb, (IEnumerator)result, method);
			return result;
		}

		// ---- lifecycle ----
		internal static Component new_component(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent: cannot add " + type);
				return null;
			}
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			c.go = go;
			go.components.Add(c);
			if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			return c;
		}

		// Awake (first time), then OnEnable when enabled
		internal static void wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; call(mb, "Awake", null, false, true); }
			if (mb.is_enabled && !mb.destroyed && mb.go.activeInHierarchy) call(mb, "OnEnable", null, false, true);
		}

		internal static void set_enabled(Behaviour b, bool value)
		{
			if (b.is_enabled == value) return;
			b.is_enabled = value;
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || b.go == null || !b.go.activeInHierarchy) return;
			if (value) wake(mb);
			else if (mb.awoken) call(mb, "OnDisable", null, false, false);
		}

		// after go's active state in the hierarchy may have changed: Awake/OnEnable or OnDisable below it
		internal static void activation_changed(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.destroyed) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			affected(go, true, list);
			foreach (MonoBehaviour mb in list)
			{
				if (mb.destroyed) continue;
				if (now) { if (mb.go.activeInHierarchy) wake(mb); }
				else
				{
					stop_coroutines(mb, r => true);
					if (mb.awoken && mb.is_enabled) call(mb, "OnDisable", null, false, false);
				}
			}
		}
		static void affected(GameObject go, bool top, List<MonoBehaviour> list)
		{
			if (!top && !go.self_active) return;
			foreach (Component c in go.components) if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			foreach (Transform t in go.transform.children.ToArray()) affected(t.go, false, list);
		}

		// ---- coroutines ----
		internal static Coroutine start_coroutine(MonoBehaviour mb, IEnumerator e, string method)
		{
			if (e == null || !mb) return null;
			if (!mb.go.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, root = e, method = method };
			c.stack.Push(e);
			routines.Add(c);
			advance(c);
			return c;
		}

		internal static void stop_coroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in routines) if (c.owner == (object)mb && which(c)) c.done = true;
		}

		static void advance(Coroutine c)
		{
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.done = true; return; }
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator && !(y is WWW)) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y;
				c.frame = frame;
				if (y is WaitForSeconds) c.wait_until = time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void run_routines(bool end_of_frame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if ((c.wait is WaitForEndOfFrame) != end_of_frame) continue;
				bool ready;
				if (end_of_frame) ready = true;
				else if (c.frame >= frame) ready = false;
				else if (c.wait is WaitForSeconds) ready = time >= c.wait_until - 1e-4f;
				else if (c.wait is WWW) ready = ((WWW)c.wait).isDone;
				else if (c.wait is Coroutine) ready = ((Coroutine)c.wait).done;
				else ready = true;
				if (ready) advance(c);
			}
			routines.RemoveAll(c => c.done);
		}

		// ---- destroy ----
		internal static void destroy_later(Object o, float t)
		{
			if (o) pending_destroys.Add(new KeyValuePair<Object, double>(o, time + t));
		}

		internal static void destroy_now(Object o, bool immediate)
		{
			if (!o) return;
			if (o is GameObject) destroy_object((GameObject)o, true);
			else if (o is Transform) Debug.LogError("Destroying the Transform of " + o.name + " is not allowed");
			else if (o is Component)
			{
				Component c = (Component)o;
				destroy_component(c);
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void destroy_object(GameObject go, bool detach)
		{
			foreach (Component c in go.components.ToArray()) destroy_component(c);
			foreach (Transform t in go.transform.children.ToArray()) destroy_object(t.go, false);
			go.destroyed = true;
			go.transform.destroyed = true;
			objects.Remove(go);
			Transform p = go.transform.parent_tf;
			if (detach && p != null) p.children.Remove(go.transform);
		}

		static void destroy_component(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.is_enabled && mb.go.activeInHierarchy) call(mb, "OnDisable", null, false, false);
				call(mb, "OnDestroy", null, false, false);
			}
			c.destroyed = true;
			if (mb != null) { stop_coroutines(mb, r => true); invokes.RemoveAll(i => i.mb == (object)mb); }
		}

		// ---- Instantiate ----
		internal static Object clone(Object original, Transform parent)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).go : null;
			if (src == null)
			{
				Object copy = original.shallow_copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = copy_tree(src, map);
			foreach (var kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) copy_fields((Component)kv.Key, (Component)kv.Value, map);
			root.name = src.name + "(Clone)";
			if (parent == null)
			{
				root.transform.position = src.transform.position;
				root.transform.rotation = src.transform.rotation;
			}
			else
			{
				root.transform.parent_tf = parent;
				parent.children.Add(root.transform);
			}
			root.in_scene = true;
			activation_changed(root, false);
			return original is GameObject ? root : map[original];
		}

		static GameObject copy_tree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject d = new GameObject(src.name);
			d.in_scene = false;
			d.self_active = src.self_active;
			d.placeholder = src.placeholder;
			d.tag = src.tag;
			d.layer = src.layer;
			map[src] = d;
			map[src.transform] = d.transform;
			d.transform.localPosition = src.transform.localPosition;
			d.transform.localRotation = src.transform.localRotation;
			d.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = new_component(d, c.GetType());
					if (n != null) map[c] = n;
				}
			foreach (Transform t in src.transform.children)
			{
				if (t.go.destroyed) continue;
				GameObject cd = copy_tree(t.go, map);
				cd.transform.parent_tf = d.transform;
				d.transform.children.Add(cd.transform);
			}
			return d;
		}

		// public and private fields, shallow; references into the cloned hierarchy point to the clones
		static void copy_fields(Component s, Component d, Dictionary<Object, Object> map)
		{
			if (s is Behaviour) ((Behaviour)d).is_enabled = ((Behaviour)s).is_enabled;
			for (Type t = s.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(s);
					if (v is Delegate || v is IDictionary) continue;   // not serialized by Unity: the clone keeps its own
					// Unlike Unity, which copies only serialized fields (public or marked
					// SerializeField) and deep-copies nested Serializable class values, this
					// copies every declared field, private ones too, and leaves other non-Unity
					// objects shared between original and clone; only arrays and generic lists are
					// made anew.
					f.SetValue(d, remap(v, map));
				}
		}

		static object remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object r; return map.TryGetValue(o, out r) ? r : v; }
			Array a = v as Array;
			if (a != null)
			{
				Array c = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < c.Length; i++) c.SetValue(remap(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) n.Add(x is Object ? remap(x, map) : x);
				return n;
			}
			return v;
		}

		// engine and NGUI widget types (UnityEngine assembly, not game scripts): blank ones appear on placeholders
		internal static bool is_blank_type(Type t)
		{
			return t.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component);
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		/// <summary>
		/// Each Engine.step adds exactly 1/30 second times timeScale, so deltaTime never varies,
		/// and realtimeSinceStartup advances 1/30 second per step on virtual time; in Unity both
		/// follow the real frame durations and the wall clock.
		/// </summary>
		public static float deltaTime { get { return Engine.delta; } }
		public static float realtimeSinceStartup { get { return (float)Engine.real; } }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log.WriteLine(message); }
		/// <summary>
		/// The context object is dropped here; Unity uses it to highlight that object in the
		/// Editor's Console.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.log.WriteLine("Warning: " + message); }
		/// <summary>
		/// Errors and exceptions go to standard error and are also kept in Engine.errors rather
		/// than in a Unity Console; as in Unity, nothing is thrown back to the caller.
		/// </summary>
		public static void LogError(object message) { Engine.errors.Add("" + message); Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Engine.errors.Add(e.ToString()); Console.Error.WriteLine(e); }
	}
}
