using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Small frame-by-frame animations to run as coroutines; each ends exactly on its target.
/// </summary>
public class Action2 {

	public static IEnumerator ZoomTo(GameObject go, Vector3 scale, float time) {
		Vector3 from = go.transform.localScale;
		for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime) {
			go.transform.localScale = Vector3.Lerp(from, scale, elapsed / time);
			yield return null;
		}
		go.transform.localScale = scale;
	}

	public static IEnumerator Move(GameObject go, Vector3 localPosition, float time) {
		Vector3 from = go.transform.localPosition;
		for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime) {
			go.transform.localPosition = Vector3.Lerp(from, localPosition, elapsed / time);
			yield return null;
		}
		go.transform.localPosition = localPosition;
	}

	/// <summary>
	/// Fades the text's alpha to alpha, clamped to 0..1.
	/// </summary>
	public static IEnumerator FadeTo(Text text, float alpha, float time) {
		alpha = Mathf.Clamp01(alpha);
		Color color = text.color;
		float from = color.a;
		for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime) {
			color.a = Mathf.Lerp(from, alpha, elapsed / time);
			text.color = color;
			yield return null;
		}
		color.a = alpha;
		text.color = color;
	}
}
