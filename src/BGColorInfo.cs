using UnityEngine;

/// <summary>
/// A character's background colour set.
/// </summary>
public class BGColorInfo : MonoBehaviour {
	public Color[] colors;
}
