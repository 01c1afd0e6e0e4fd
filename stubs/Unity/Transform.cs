// Stand-in for UnityEngine.Transform: the hierarchy (parent, ordered children, Find by path) and
// local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parent_tf;
		internal List<Transform> children = new List<Transform>();
		Vector3 local_pos = Vector3.zero;
		Quaternion local_rot = Quaternion.identity;
		Vector3 local_scale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return local_pos; } set { local_pos = value; } }
		public Quaternion localRotation { get { return local_rot; } set { local_rot = value; } }
		public Vector3 localScale { get { return local_scale; } set { local_scale = value; } }
		public Vector3 localEulerAngles { get { return local_rot.eulerAngles; } set { local_rot = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// World scale here is the plain product of the local scales and ignores rotation, so under
		/// a rotated, unevenly scaled parent it can differ from Unity's, which comes from the world
		/// matrix. TransformPoint and InverseTransformPoint build on it the same way.
		/// </summary>
		public Vector3 lossyScale { get { return parent_tf == null ? local_scale : Vector3.Scale(parent_tf.lossyScale, local_scale); } }
		public Quaternion rotation
		{
			get { return parent_tf == null ? local_rot : parent_tf.rotation * local_rot; }
			set { local_rot = parent_tf == null ? value : Quaternion.Inverse(parent_tf.rotation) * value; }
		}
		public Vector3 position
		{
			get { return parent_tf == null ? local_pos : parent_tf.TransformPoint(local_pos); }
			set { local_pos = parent_tf == null ? value : parent_tf.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(div(v.x, s.x), div(v.y, s.y), div(v.z, s.z));
		}
		static float div(float a, float b) { return b == 0 ? 0 : a / b; }

		// setting parent keeps the world position, rotation and scale, as Unity does
		public Transform parent { get { return parent_tf; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool world_position_stays)
		{
			if (p == (object)parent_tf) return;
			for (Transform t = p; t != null; t = t.parent_tf) if (t == (object)this) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			bool scene = root.go.in_scene;
			if (parent_tf != null) parent_tf.children.Remove(this);
			parent_tf = p;
			if (p != null) p.children.Add(this); else go.in_scene = scene;
			if (world_position_stays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				local_scale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
			}
			Engine.activation_changed(go, was);
		}
		public Transform root { get { Transform t = this; while (t.parent_tf != null) t = t.parent_tf; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }

		// "a/b": by name, inactive children too; on a placeholder a missing child is created (blank, active)
		public Transform Find(string path) { return find_path(path, go != null && go.placeholder); }
		internal Transform find_path(string path, bool create)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.name == part && !c.destroyed) { next = c; break; }
				if (next == null && create && t.go.placeholder)
				{
					GameObject child = new GameObject(part);
					child.placeholder = true;
					child.transform.SetParent(t, false);
					next = child.transform;
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		/// <summary>
		/// Enumerates a copy of the children, so reparenting or adding children during the loop
		/// skips or repeats none of them, unlike Unity's enumerator, which walks live child
		/// indexes.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
