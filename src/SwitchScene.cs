using UnityEngine;

public class SwitchScene : MonoBehaviour {
	private string sceneName = "Gameplay";
	// Use this for initialization
	void Start () {
		// Loads the gameplay scene as soon as this object starts.
		Navigation.Instance.LoadLevel (sceneName);
	}
}
