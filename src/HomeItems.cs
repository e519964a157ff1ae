using UnityEngine;

namespace TheGameOfLife {
	/// <summary>
	/// The home screen's pieces that Play moves away or hides.
	/// </summary>
	public class HomeItems : MonoBehaviour {
		public static HomeItems Instance;
		public GameObject listLeft, listRight, settingsBar, characterPanel, incentivePanel, play, title, goalBar;

		void Awake() {
			Instance = this;
		}
	}
}
