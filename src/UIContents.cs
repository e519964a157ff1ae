/*
 * Component that exposes one Image, set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIContents : MonoBehaviour {
	public Image buttonImage;
}
