/*
 * Singleton menu helper that slides the shared menu away with Action2.Move and then, outside the
 * tutorial, slides the score into view; the first instance to wake stays the Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContextMenu : MonoBehaviour {
	public static ContextMenu Instance;
	public GameObject commonParent;
	public GameObject mainButtonsParent;
	public GameObject score;
	public Image UISound;
	void Awake(){
		if (Instance == null) {
			Instance = this;
		}
	}

	public void HideCommonMenu(){
		StartCoroutine (Action2.Move (commonParent, PV.VECTOR_M1000, 1.5f));
		if (!GlobalData.isInTutorial) {
			ShowGamePlayUI ();
		}

	}

	public void ShowGamePlayUI(){
		// Uses the same 1.5 argument as the menu's slide-out in HideCommonMenu.
		StartCoroutine (Action2.Move (score, PV.VECTOR_0, 1.5f));
	}

	public void ShowReviveOption(){
		BonusCurrency.Instance.ShowIncentiveIcons ();
	}
}
