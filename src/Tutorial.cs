using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a one-time hint animation: the hand drops in over 0.4 s and then shows the touch image,
/// the ring slides right and then left, and after 3.7 s the object hides itself.
/// </summary>
public class Tutorial : MonoBehaviour {
	public static Tutorial Instance;
	public GameObject hand;
	public GameObject ring;
	public Image touch;

	void Awake(){
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		LeanTween.moveLocalY (hand, 0, .4f).setEaseInOutSine ().setOnComplete ((object done) => {
			touch.color = new Color(1,1,1, 1);
		});
		LeanTween.moveLocalX (ring, 190, 0.8f).setDelay(.7f).setEaseInOutSine ();
		// Starts at 1.5 s, after the 0.7 s delay and 0.8 s slide of the first ring move, and ends
		// at 3.1 s.
		LeanTween.moveLocalX (ring, -190, 1.6f).setEaseInOutSine ().setDelay (1.5f);		

		LeanTween.delayedCall (3.7f, () => {
			if(gameObject != null) gameObject.SetActive(false);
		});
	}
}
