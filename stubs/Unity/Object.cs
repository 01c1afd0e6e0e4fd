// Stand-in for UnityEngine.Object, Component, Behaviour, MonoBehaviour and the yield instructions.
// Lifecycle, coroutines, invokes and destroys are run by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string object_name = "";
		static int next_id;
		int id = ++next_id;

		public virtual string name { get { return object_name; } set { object_name = value ?? ""; } }
		public int GetInstanceID() { return id; }

		// false when null or destroyed, as Unity's Object
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object shallow_copy() { Object o = (Object)MemberwiseClone(); o.id = ++next_id; return o; }

		public static void Destroy(Object obj) { Engine.destroy_later(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.destroy_later(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.destroy_now(obj, true); }
		/// <summary>
		/// allow_assets is ignored, so this does the same as the one-argument overload.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allow_assets) { Engine.destroy_now(obj, true); }
		/// <summary>
		/// Does nothing here. In Unity the object is kept alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }
		public static Object Instantiate(Object original) { return Engine.clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.clone(original, null);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static Object Instantiate(Object original, Transform parent) { return Engine.clone(original, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.clone(original, parent); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		// a component's name is its GameObject's name; setting it renames the GameObject
		public override string name
		{
			get { return go == null ? base.name : go.name; }
			set { if (go == null) base.name = value; else go.name = value; }
		}
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool include_inactive) { return go.GetComponentsInChildren<T>(include_inactive); }
		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions options) { go.SendMessage(method, value, options); }
		public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, null, options); }
	}

	public class Behaviour : Component
	{
		internal bool is_enabled = true;
		public bool enabled { get { return is_enabled; } set { Engine.set_enabled(this, value); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.start_coroutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			IEnumerator e = Engine.call(this, method, value, value != null, false) as IEnumerator;
			return e == null ? null : Engine.start_coroutine(this, e, method);
		}
		public void StopCoroutine(IEnumerator routine) { Engine.stop_coroutines(this, r => r.root == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.stop_coroutines(this, r => r == routine); }
		public void StopCoroutine(string method) { Engine.stop_coroutines(this, r => r.method == method); }
		public void StopAllCoroutines() { Engine.stop_coroutines(this, r => true); }

		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Invocation { mb = this, method = method, at = Engine.time + time, repeat = -1 }); }
		public void InvokeRepeating(string method, float time, float repeat_rate)
		{
			Engine.invokes.Add(new Engine.Invocation { mb = this, method = method, at = Engine.time + time, repeat = repeat_rate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.mb == (object)this); }
		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.mb == (object)this && i.method == method); }
		public bool IsInvoking() { return Engine.invokes.Exists(i => i.mb == (object)this); }
		public bool IsInvoking(string method) { return Engine.invokes.Exists(i => i.mb == (object)this && i.method == method); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// a running coroutine: a stack of enumerators (nested IEnumerator yields) and what it waits for
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double wait_until;
		internal int frame;
		internal bool done;
	}
}
