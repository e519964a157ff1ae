using UnityEngine;

/// <summary>
/// Loops a small animation on its object, with the mode chosen once in Start: playAnim pulses, else
/// rotateAnim wobbles, else an endless ping-pong scale grows each axis by ratio/100, so a ratio of
/// 10 adds 0.1. Each mode re-arms itself with Invoke by method name.
/// </summary>
public class ZoomAnim : MonoBehaviour {
	Vector3 initScale;
	public float delay = 0.15f;
	public bool playAnim = false;
	public bool rotateAnim = false;
	int animCount = 2;
	int rotateAnimCount = 2;
	public int rotateDirection = 1;
	[Range(0,10)]public int ratio = 10;
	public float incr = 1;

	// Use this for initialization

	void Start () {
		initScale = transform.localScale;
		if (playAnim) {
			Invoke ("PlayAnim", 0.2f);
		} else if (rotateAnim) {
			Invoke ("RotateAnim", 0.2f);
		} else {
			LeanTween.scale (gameObject, new Vector3 (initScale.x + ratio / 100F, initScale.y + ratio / 100F, initScale.z), delay).setLoopPingPong ();
		}
	}

	void RotateAnim(){
		if (rotateAnimCount > 0) {
			LeanTween.rotateAroundLocal (gameObject, Vector3.forward, -20 * rotateDirection, delay);
			rotateAnimCount--;
			// Two turns of -20 × rotateDirection degrees each, delay × 1.6 apart; then the
			// direction flips and the next pair waits delay × 8.
			Invoke ("RotateAnim", delay * 1.6f);
		} else {
			rotateAnimCount = 2;
			rotateDirection = rotateDirection * -1;
			Invoke ("RotateAnim", delay * 8f);
		}
	}

	public void PlayAnim(){
		if (animCount > 0) {
			// Each pulse grows to +0.16 × incr and then settles to +0.08 × incr. With delay 0.15,
			// a pulse lasts 0.3 s, two pulses run, and the scale then returns to its start value
			// and waits 1.2 s before the next pair.
			LeanTween.scale (gameObject, new Vector3 (initScale.x + 0.16f * incr, initScale.y + 0.16f * incr, initScale.z), delay);
			LeanTween.scale (gameObject, new Vector3 (initScale.x + 0.08f * incr, initScale.y + 0.08f * incr, initScale.z), delay).setDelay (delay);
			animCount--;
			Invoke ("PlayAnim", delay * 2f);
		} else {
			LeanTween.scale (gameObject, new Vector3 (initScale.x,initScale.y, initScale.z), delay * .5f);
			animCount = 2;
			Invoke ("PlayAnim", delay * 8f);
		}
	}

	void OnEnable(){

	}
	void OnDisable(){

	}
}
