/*
 * Spawn takes the last free clone of a path or instantiates a new one, then activates it. Despawn
 * deactivates a clone and lists it as free again. If the holder object is gone, get_holder makes a
 * new one and empties every list.
 */
using UnityEngine;
using System.Collections.Generic;

//pools of clones keyed by their resource path; free clones wait inactive under the "MyPool" object
public class MyPool
{
	static GameObject holder;
	static Dictionary<string, List<Transform>> pools = new Dictionary<string, List<Transform>>();

	public static void init()
	{
		clearall();
		get_holder();
	}

	static Transform get_holder()
	{
		if (!holder) {
			holder = new GameObject("MyPool");
			pools.Clear();
		}
		return holder.transform;
	}

	public static void add(string path, int preload, int extra)
	{
		if (!pools.ContainsKey(path) || !holder) {
			get_holder();
			pools[path] = new List<Transform>();
		}
		for (int i = 0; i < preload + extra; i++) {
			pools[path].Add(make(path));
		}
	}

	static Transform make(string path)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
		go.SetActive(false);
		go.transform.parent = get_holder();
		return go.transform;
	}

	public static Transform Spawn(string path)
	{
		if (!holder || !pools.ContainsKey(path)) {
			add(path, 0, 0);
		}
		List<Transform> free = pools[path];
		Transform t = null;
		// !t is also true for a destroyed Unity object, so destroyed entries are popped and
		// skipped.
		while (free.Count > 0 && !t) {
			t = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}
		if (!t) {
			t = make(path);
		}
		t.gameObject.SetActive(true);
		return t;
	}

	public static void Despawn(string path, Transform t, Transform parent = null)
	{
		if (!t) {
			return;
		}
		if (!pools.ContainsKey(path) || !holder) {
			add(path, 0, 0);
		}
		t.gameObject.SetActive(false);
		t.parent = parent != null ? parent : get_holder();
		// The Contains check keeps a clone that is despawned twice from being listed twice and
		// later handed out twice.
		if (!pools[path].Contains(t)) {
			pools[path].Add(t);
		}
	}

	public static void clearall()
	{
		if (holder) {
			Object.Destroy(holder);
		}
		holder = null;
		pools.Clear();
	}
}
