/*
 * Serializable wrapper around one Color array, which lets StoreSprites keep a list of color
 * arrays.
 */
using UnityEngine;
using System;

[Serializable]
public class ColorList {
	public Color[] colors;
}
