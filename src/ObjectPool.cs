using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses inactive copies of a prefab kept in a caller's list.
/// </summary>
public class ObjectPool {
	public static ObjectPool Get = new ObjectPool();

	/// <summary>
	/// Adds count inactive copies of prefab under parent to list.
	/// </summary>
	public static void PreloadObjects(int count, GameObject prefab, Transform parent, List<GameObject> list) {
		for (int i = 0; i < count; i++) {
			GameObject go = Create(prefab, parent);
			go.SetActive(false);
			list.Add(go);
		}
	}

	/// <summary>
	/// The first inactive copy in list, else a new copy added to list.
	/// </summary>
	public GameObject Object(GameObject prefab, Transform parent, List<GameObject> list) {
		for (int i = 0; i < list.Count; i++) {
			GameObject pooled = list[i];
			if (!pooled.activeSelf) {
				return pooled;
			}
		}
		GameObject go = Create(prefab, parent);
		list.Add(go);
		return go;
	}

	static GameObject Create(GameObject prefab, Transform parent) {
		return UnityEngine.Object.Instantiate(prefab, parent);
	}
}
