/*
 * Sprite sequence that runs back and forth: with 3 sprites, PlayNextFrame from frame 0 gives 1, 2,
 * 2, 1, 0, 0, 1, so each end frame shows twice.
 */
using UnityEngine;
using System;

[Serializable]
public class MyAnimation {
	public Sprite[] sprites;
	public int index;
	[Range(0,10)]public float duration;

	int currFrame;
	int dir = 1;

	public void PlayNextFrame(){
		currFrame += dir;
		if (currFrame == sprites.Length) {
			dir = -1;
		}
		if (currFrame < 0) {
			dir = 1;
		}
		currFrame = Mathf.Clamp (currFrame, 0, sprites.Length - 1);
	}

	public Sprite GetCurrentFrame(){
		return sprites [currFrame];
	}
}
