using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Small frame-by-frame animations to run as coroutines; each ends exactly on its target.
/// </summary>
public class Action2 {

	public static IEnumerator ZoomTo(GameObject go, Vector3 scale, float time) {
		if (go == null) {
			yield break;
		}
		Vector3 from = go.transform.localScale;
		float elapsed = 0f;
		while (elapsed < time) {
			go.transform.localScale = Vector3.Lerp(from, scale, elapsed / time);
			yield return null;
			if (go == null) {
				yield break;
			}
			elapsed += Time.deltaTime;
		}
		go.transform.localScale = scale;
	}

	public static IEnumerator Move(GameObject go, Vector3 localPosition, float time) {
		if (go == null) {
			yield break;
		}
		Vector3 from = go.transform.localPosition;
		float elapsed = 0f;
		while (elapsed < time) {
			go.transform.localPosition = Vector3.Lerp(from, localPosition, elapsed / time);
			yield return null;
			if (go == null) {
				yield break;
			}
			elapsed += Time.deltaTime;
		}
		go.transform.localPosition = localPosition;
	}

	/// <summary>
	/// Fades the text's alpha to alpha, clamped to 0..1.
	/// </summary>
	public static IEnumerator FadeTo(Text text, float alpha, float time) {
		if (text == null) {
			yield break;
		}
		alpha = Mathf.Clamp01(alpha);
		float from = text.color.a;
		float elapsed = 0f;
		while (elapsed < time) {
			SetAlpha(text, Mathf.Lerp(from, alpha, elapsed / time));
			yield return null;
			if (text == null) {
				yield break;
			}
			elapsed += Time.deltaTime;
		}
		SetAlpha(text, alpha);
	}

	static void SetAlpha(Text text, float alpha) {
		Color c = text.color;
		c.a = alpha;
		text.color = c;
	}
}
