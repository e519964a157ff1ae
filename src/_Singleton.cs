using UnityEngine;

/// <summary>
/// The one T in the scene, else a new one on its own kept object.
/// </summary>
public class _Singleton<T> where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			// A destroyed instance compares equal to null, so it is found or made again.
			if (instance == null) {
				instance = UnityEngine.Object.FindObjectOfType<T>();
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					UnityEngine.Object.DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
