using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera: shakes it for a moment, then puts it back exactly.
/// </summary>
public class CameraShake : MonoBehaviour {

	/// <summary>
	/// For time seconds the camera sits at a random offset of up to amount (shrinking by decrease
	/// each frame) from where it was.
	/// </summary>
	public void ShakeCamera(float time, float amount, float decrease) {
		StartCoroutine(Shaking(time, amount, decrease));
	}

	IEnumerator Shaking(float time, float amount, float decrease) {
		Vector3 originalPos = transform.localPosition;
		for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime) {
			transform.localPosition = originalPos + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
			amount = Mathf.Max(0f, amount - decrease);
			yield return null;
		}
		transform.localPosition = originalPos;
	}
}
