using UnityEngine;

/// <summary>
/// Slides its RectTransform so that the currentIndex-th child cell comes to the centre.
/// </summary>
public class RectSnap : MonoBehaviour {
	public int currentIndex;

	const float SNAP_SPEED = 10f;

	void Update() {
		RectTransform rect = GetComponent<RectTransform>();
		RectTransform cell = transform.GetChild(currentIndex).GetComponent<RectTransform>();
		Vector2 pos = rect.anchoredPosition;
		pos.x = Mathf.Lerp(pos.x, -cell.anchoredPosition.x, Time.deltaTime * SNAP_SPEED);
		rect.anchoredPosition = pos;
	}
}
