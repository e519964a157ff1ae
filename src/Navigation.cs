using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on the kept root object; the first instance stays across scene loads.
/// </summary>
public class Navigation : MonoBehaviour {
	public static Navigation Instance;

	void Awake() {
		if (Instance == null) {
			Instance = this;
		}
	}

	public void LoadLevel(string levelName) {
		SceneManager.LoadScene(levelName);
	}
}
