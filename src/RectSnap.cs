using UnityEngine;

/// <summary>
/// Slides its RectTransform so that the currentIndex-th child cell comes to the centre.
/// </summary>
public class RectSnap : MonoBehaviour {
	public int currentIndex;

	const float SNAP_SPEED = 10f;
	RectTransform rect;

	void Update() {
		if (rect == null) {
			rect = GetComponent<RectTransform>();
		}
		if (rect == null || currentIndex < 0 || currentIndex >= transform.childCount) {
			return;
		}
		RectTransform cell = transform.GetChild(currentIndex).GetComponent<RectTransform>();
		if (cell == null) {
			return;
		}
		Vector2 pos = rect.anchoredPosition;
		pos.x = Mathf.Lerp(pos.x, -cell.anchoredPosition.x, Time.deltaTime * SNAP_SPEED);
		rect.anchoredPosition = pos;
	}
}
