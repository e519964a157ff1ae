/*
 * Spins the wheel with a random impulse after 2–5 seconds, then again every 8–12 seconds.
 */
using UnityEngine;

public class RotateFortuneWheel : MonoBehaviour {

	Rigidbody2D rb2d;

	// Use this for initialization
	void Start () {
		rb2d = GetComponent<Rigidbody2D> ();
		Invoke ("RandomRotate", UnityEngine.Random.Range (2.0f, 5.0f));
	}

	void RandomRotate() {
		// Integer Range gives 15 to 24; the negative sign turns the wheel clockwise.
		rb2d.AddTorque (-UnityEngine.Random.Range (15, 25), ForceMode2D.Impulse);
		Invoke ("RandomRotate", UnityEngine.Random.Range (8.0f, 12.0f));
	}
}
