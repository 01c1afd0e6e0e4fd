// Stand-in for UnityEngine.GameObject: components, active state, Find, messages.
// placeholder = true marks objects of a placeholder prefab (see Resources.cs): Transform.Find creates a missing
// child there, and GetComponent of an engine/NGUI type (UnityEngine assembly) adds a blank one.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self_active = true;
		internal bool in_scene = true;   // for roots: false for prefab templates (never active, never updated)
		public bool placeholder;
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag that is not defined in the
		/// project's tag list is set.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Not range-checked here; Unity rejects a layer outside 0 to 31 with an error.
		/// </summary>
		public int layer;
		Transform tf;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tf = new Transform();
			tf.go = this;
			components.Add(tf);
			Engine.objects.Add(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return tf; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self_active; } }
		public bool activeInHierarchy
		{
			get { return self_active && !destroyed && (tf.parent_tf == null ? in_scene : tf.parent_tf.go.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (self_active == value) return;
			bool was = activeInHierarchy;
			self_active = value;
			Engine.activation_changed(this, was);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform c in tf.children.ToArray()) c.go.SetActiveRecursively(value);
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type)
		{
			Type t = Engine.find_type(type);
			if (t == null) { Debug.LogError("AddComponent: no class named " + type); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type type)
		{
			Component c = Engine.new_component(this, type);
			if (c is MonoBehaviour && activeInHierarchy) Engine.wake((MonoBehaviour)c);
			return c;
		}

		internal Component find_component(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(Type type)
		{
			Component c = find_component(type);
			if (c == null && placeholder && Engine.is_blank_type(type)) c = AddComponent(type);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = Engine.find_type(type);
			return t == null ? null : GetComponent(t);
		}
		public T[] GetComponents<T>()
		{
			List<T> all = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) all.Add((T)(object)c);
			return all.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool include_inactive)
		{
			List<T> all = new List<T>();
			collect(this, all, include_inactive);
			return all.ToArray();
		}
		static void collect<T>(GameObject go, List<T> all, bool include_inactive)
		{
			if (!include_inactive && !go.activeInHierarchy) return;
			all.AddRange(go.GetComponents<T>());
			foreach (Transform c in go.tf.children) collect(c.go, all, include_inactive);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Engine.find_method(c.GetType(), method, true) != null)
				{
					found = true;
					Engine.call((MonoBehaviour)c, method, value, true, true);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
		}

		// "name": any active object of that name (depth first over the roots); "a/b": a path, "/a/b": from a root
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject root in Engine.roots)
			{
				GameObject found = name.StartsWith("/") ? (root.name == parts[0] ? root : null) : find_named(root, parts[0]);
				if (found != null && parts.Length > 1)
				{
					Transform t = found.tf.find_path(parts[1], false);
					found = t == null ? null : t.go;
				}
				if (found != null && found.activeInHierarchy) return found;
			}
			return null;
		}
		static GameObject find_named(GameObject go, string name)
		{
			if (!go.activeInHierarchy) return null;
			if (go.name == name) return go;
			foreach (Transform c in go.tf.children)
			{
				GameObject f = find_named(c.go, name);
				if (f != null) return f;
			}
			return null;
		}
	}
}
