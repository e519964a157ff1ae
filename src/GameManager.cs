using UnityEngine;
using System.Collections.Generic;

public static class GameManager {

	/// <summary>
	/// The direct children of parent that carry tag.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTagInChild(GameObject parent, string tag) {
		List<GameObject> found = new List<GameObject>();
		Transform t = parent.transform;
		for (int i = 0; i < t.childCount; i++) {
			GameObject child = t.GetChild(i).gameObject;
			if (child.CompareTag(tag)) {
				found.Add(child);
			}
		}
		return found.ToArray();
	}
}
