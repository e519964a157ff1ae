/*
 * Checks the game's visual effects by driving a freshly started host with console commands, then
 * reading component state straight from the scene objects. It covers the trail and particles of a
 * saved character, an animated character's frame cycle, the menu icons, the death camera shake,
 * the wheel and the pop-up zoom.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : HostTest
{
	[Fact]
	public void TrailFollowsThePlayerAndTheCharacterSetsItsEffect()
	{
		StartWith("CURRENT_CHAR=6");
		Run("click Buttons.Play", "frames 20", "down 0", "move 1.5", "up", "frames 60");
		float x = PlayerMovement.Instance.transform.localPosition.x;
		var copies = StandIn.Objects.Where(o => o.name == "TrailCopy(Clone)").ToList();
		// After the drag to 1.5 and 60 settling frames, the test expects seven trail copies, each
		// within 0.3 of the player's x.
		Assert.Equal(7, copies.Count);
		Assert.All(copies, c => Assert.InRange(c.transform.localPosition.x, x - 0.3f, x + 0.3f));
		PlayerParticle particle = PlayerMovement.Instance.playerParticle;
		Assert.True(particle.gameObject.activeSelf && particle.leafParticle.gameObject.activeSelf);
		Assert.False(particle.jetParticle.gameObject.activeSelf);
	}

	[Fact]
	public void AnimatedCharacterStepsThroughItsFrames()
	{
		StartWith("CURRENT_CHAR=16");
		Run("click Buttons.Play", "frames 20");
		SpriteRenderer sprite = PlayerMovement.Instance.transform.GetChild(0).GetComponent<SpriteRenderer>();
		var seen = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 40; i++) {
			Run("frames 1");
			// Only changes of sprite name are recorded, so each frame appears once per stretch,
			// however long it is held.
			if (seen.Count == 0 || seen.Last() != sprite.sprite.name) seen.Add(sprite.sprite.name);
		}
		// Skipping to the first frame0 lets the 40-frame window start anywhere in the cycle. The
		// expected order 0, 1, 2, 1, 0 runs forward and then back.
		Assert.Equal(new[] { "char16_frame0", "char16_frame1", "char16_frame2", "char16_frame1", "char16_frame0" }, seen.Skip(seen.IndexOf("char16_frame0")).Take(5));
	}

	[Fact]
	public void IconsPulseBounceAndTurn()
	{
		Run("frames 6");
		Assert.True(Named("PulseIcon").transform.localScale.x > 1.05f);
		Run("frames 12");
		Assert.True(Named("BounceIcon").transform.localScale.x > 1.05f);
		Assert.NotEqual(0, Named("TurnIcon").transform.localEulerAngles.z);
		Assert.True(Named("AdIndicator").activeSelf);
	}

	[Fact]
	public void CameraShakesOnDeathAndSettlesBack()
	{
		Run("click Buttons.Play", "frames 20", "enter Obstacle");
		Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
		Run("frames 30");
		// Thirty frames after the death, the camera must be back exactly at the origin, not just
		// near it.
		Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
	}

	[Fact]
	public void WheelSpinsAndPopUpZoomsIn()
	{
		Run("click Buttons.GoFortuneWheel", "frames 330");
		Assert.True(Named("Wheel").GetComponent<Rigidbody2D>().angularVelocity < 0);
		Assert.NotEqual(0, Named("Wheel").transform.eulerAngles.z);
		Run("click Buttons.BuyStar", "frames 3");
		Assert.True(Notification.Notify.UIParentPopUp.transform.localScale.x > 0.5f);
		Run("frames 30");
		Assert.Equal(PV.VECTOR_1, Notification.Notify.UIParentPopUp.transform.localScale);
	}
}
