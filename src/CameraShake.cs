using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera: shakes it for a moment, then puts it back exactly.
/// </summary>
public class CameraShake : MonoBehaviour {
	Vector3 originalPos;
	bool shaking;
	int shakeId;

	/// <summary>
	/// For time seconds the camera sits at a random offset of up to amount (shrinking by decrease
	/// each frame) from where it was. A new shake replaces a running one.
	/// </summary>
	public void ShakeCamera(float time, float amount, float decrease) {
		if (!shaking) {
			originalPos = transform.localPosition;
			shaking = true;
		}
		shakeId++;
		StartCoroutine(Shaking(shakeId, time, amount, decrease));
	}

	IEnumerator Shaking(int id, float time, float amount, float decrease) {
		float left = time;
		while (left > 0f && id == shakeId) {
			transform.localPosition = originalPos + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
			amount = Mathf.Max(0f, amount - decrease);
			yield return null;
			left -= Time.deltaTime;
		}
		if (id == shakeId) {
			Restore();
		}
	}

	void OnDisable() {
		Restore();
	}

	void Restore() {
		if (shaking) {
			transform.localPosition = originalPos;
			shaking = false;
		}
	}
}
