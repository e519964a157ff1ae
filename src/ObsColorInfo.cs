using UnityEngine;

/// <summary>
/// A character's obstacle colour set.
/// </summary>
public class ObsColorInfo : MonoBehaviour {
	public Color[] obsColors;
}
