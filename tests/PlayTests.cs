/*
 * Covers a run from start to death through the console host: saved figures at start, pooled
 * obstacle rows, difficulty modes, drag steering, scoring, pickups, death statistics, revival,
 * pause and the tutorial. Collisions are simulated by commands such as "enter Obstacle" or "exit
 * ScoreCollider". The assertions read game singletons, saved settings and console output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : HostTest
{
	[Fact]
	public void StartShowsBestLastScoreAndStars()
	{
		StartWith("key_hs=12", "lastScore=5", "soomla.balance.vc=40");
		// "started" holds the output of host.Start, so the status line must already carry the
		// saved best score and stars.
		Assert.Contains("[Menu] score 0 | best 12 | stars 40", started);
		Assert.Equal("12", ScoreHandler.Instance.highScore.text);
		Assert.Equal("5", ScoreHandler.Instance.score.text);
		Assert.Equal("40", ScoreHandler.Instance.star.text);
	}

	[Fact]
	public void PlayHidesHomeSpawnsPooledRowsAndCyclesModes()
	{
		Run("click Buttons.Play", "frames 20");
		Assert.False(Manager.Instance.homeItems.activeSelf);
		Assert.True(GlobalData.isInGamePlay);
		Assert.True(Manager.Instance.tutorial.activeSelf);
		// Twenty-one obstacle rows are expected right after play starts.
		Assert.Equal(21, StandIn.Objects.Count(o => o.GetComponent<Obstacle>()));
		var modes = new List<DifficultyMode> { PlayerMovement.Instance.mode };
		// Up to 60 batches of 60 frames (3600 frames) are run, and each change of mode is recorded
		// until four modes are seen.
		for (int i = 0; i < 60 && modes.Count < 4; i++) {
			Run("frames 60");
			if (modes.Last() != PlayerMovement.Instance.mode) modes.Add(PlayerMovement.Instance.mode);
		}
		Assert.Equal(new[] { DifficultyMode.NORMAL, DifficultyMode.HORIZONTAL, DifficultyMode.BULLET, DifficultyMode.NORMAL }, modes);
		Obstacle row = Active<Obstacle>();
		float angle = row.angle;
		Run("frames 10");
		Assert.True(row.angle > angle);
		// The count is still 21 after thousands of frames, so rows are reused rather than added.
		Assert.Equal(21, StandIn.Objects.Count(o => o.GetComponent<Obstacle>()));
	}

	[Fact]
	public void DraggingSteersAndRefusesTargetsPastThree()
	{
		Run("click Buttons.Play", "frames 20", "down 0", "move 1.5");
		float x = PlayerMovement.Instance.transform.localPosition.x;
		// After a drag to 1.5, the player's x is expected between 1.4 and 1.5.
		Assert.InRange(x, 1.4f, 1.5f);
		Run("move 5");
		// A move to 5 is past the limit of three, so the player must not move at all.
		Assert.Equal(x, PlayerMovement.Instance.transform.localPosition.x);
		// quick taps cut short each lift, and a hold after them still lifts by 0.6
		for (int i = 0; i < 210; i++) Run("up 0", "frames 3", "down 0", "frames 3");
		Run("up 0", "frames 40");
		float y = PlayerMovement.Instance.transform.localPosition.y;
		Run("down 0", "frames 40");
		// The precision 2 rounds both heights to two decimal places before comparing them.
		Assert.Equal(y + 0.6f, PlayerMovement.Instance.transform.localPosition.y, 2);
	}

	[Fact]
	public void PassingARowScores()
	{
		// Leaving the score collider once must add one point, shown in the status line and in the
		// score text.
		Assert.Contains("score 1 |", Run("click Buttons.Play", "frames 20", "exit ScoreCollider"));
		Assert.Equal(1, ScoreManager.score);
		Assert.Equal("1", ScoreManager.Instance.UIGamePlayScore.text);
	}

	[Fact]
	public void StarPickupGivesOneStar()
	{
		Run("click Buttons.Play", "frames 20", "enter Star", "frames 40");
		Assert.Equal(1, Stars);
		Assert.Equal("1", ScoreManager.Instance.UIRubyScore.text);
	}

	[Fact]
	public void AmmoFiresBulletsEveryCooldown()
	{
		Run("click Buttons.Play", "frames 20", "enter Ammo");
		Assert.True(PlayerMovement.Instance.gotBullet);
		Run("frames 130");
		// After 130 frames, exactly one bullet is expected.
		Assert.Single(StandIn.Objects, o => o.name == "Bullet(Clone)");
		Run("frames 125");
		// Another 125 frames on, that bullet's y must have risen above -3.
		Assert.True(Named("Bullet(Clone)").transform.position.y > -3);
		Assert.True(SoundManager.Instance.bullet.playCount > 0);
	}

	[Fact]
	public void ShieldBreaksOneObstacleInsteadOfThePlayer()
	{
		// The 80 frames give rows time to become active, so the test can pick a live obstacle
		// piece before the hit.
		Run("click Buttons.Play", "frames 80", "enter Shield");
		Assert.True(PlayerMovement.Instance.shield.activeSelf);
		GameObject piece = StandIn.Objects.First(o => o.activeInHierarchy && o.CompareTag("Obstacle"));
		Run("enter Obstacle", "frames 70");
		// The hit must deactivate that piece and use up the shield. The player stays active, and
		// gameplay continues in the Menu scene.
		Assert.False(piece.activeSelf);
		Assert.False(PlayerMovement.Instance.gotShield);
		Assert.True(PlayerMovement.Instance.gameObject.activeSelf);
		Assert.Equal("Menu", Scene);
		Assert.True(GlobalData.isInGamePlay);
	}

	[Fact]
	public void DeathSavesTheRunAndOffersRevival()
	{
		// Two score exits and then a death, so every saved figure below is expected to be 2, with
		// one game played.
		Run("click Buttons.Play", "frames 20", "exit ScoreCollider", "exit ScoreCollider", "enter Obstacle");
		string output = Run("frames 70");
		Assert.Contains("ad: interstitial shown", output);
		Assert.Equal(2, PlayerPrefs.GetInt("key_hs"));
		Assert.Equal(2, PlayerPrefs.GetInt("lastScore"));
		Assert.Equal(1, PlayerPrefs.GetInt(Stat.GAME_PLAYED));
		Assert.Equal(2, PlayerPrefs.GetInt(Stat.TOTAL_SCORE));
		Assert.Equal(2, SocialService.BestScore);
		Assert.True(Manager.Instance.homeItems.activeSelf);
		Assert.True(Manager.Instance.revivalButton.activeSelf && Manager.Instance.revivalVideo.activeSelf);
		Assert.Equal("2", ScoreHandler.Instance.score.text);
	}

	[Fact]
	public void RevivalContinuesWithTheKeptScore()
	{
		Run("click Buttons.Play", "frames 20", "exit ScoreCollider", "exit ScoreCollider", "enter Obstacle", "frames 70");
		// Revival keeps the earlier 2 points, so one more exit makes 3.
		Run("click Buttons.DoRevival", "frames 20", "exit ScoreCollider");
		Assert.Equal(3, ScoreManager.score);
		Assert.True(GlobalData.isInGamePlay);
		// The second death in the same run is expected to report a rewarded video ad rather than
		// the interstitial.
		Assert.Contains("ad: rewarded video shown", Run("enter Obstacle", "frames 70"));
	}

	[Fact]
	public void PauseStopsTimeResumeAndExit()
	{
		Run("click Buttons.Play", "frames 80");
		Obstacle row = Active<Obstacle>();
		Assert.Contains("popup PAUSE", Run("click Buttons.PauseGame"));
		float angle = row.angle;
		// While paused, time scale is 0 and the row's angle must not change over 30 frames.
		Run("frames 30");
		Assert.Equal(angle, row.angle);
		Assert.Equal(0, Time.timeScale);
		Run("click Notification.Submit", "frames 30");
		Assert.Equal(1, Time.timeScale);
		// After Submit, time scale returns to 1 and the row turns again.
		Assert.True(row.angle > angle);
		Run("click Buttons.PauseGame", "click PauseButtons.ExitPressed", "frames 30");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Manager.gameStarted || GlobalData.isInGamePlay || Notification.Notify.isOpened);
		Assert.True(Manager.Instance.homeItems.activeSelf);
		int spent = PlayerPrefs.GetInt(Stat.TIME_SPENT);
		// After exiting to home, 120 more frames must show no active row and add nothing to the
		// saved time spent.
		Run("frames 120");
		Assert.Null(Active<Obstacle>());
		Assert.Equal(spent, PlayerPrefs.GetInt(Stat.TIME_SPENT));
	}

	[Fact]
	public void TutorialRunHidesScoreAndSetsFirstTimeFlags()
	{
		Run("click Buttons.Tutorial", "frames 20");
		Assert.False(ScoreManager.Instance.UIGamePlayScore.gameObject.activeSelf);
		Assert.True(Manager.Instance.tutorial.activeSelf);
		Run("enter Obstacle", "frames 70");
		// A tutorial death sets FirstTimeTutorial to 2 and saves no best score.
		Assert.Equal(2, PlayerPrefs.GetInt("FirstTimeTutorial"));
		Assert.Equal(0, PlayerPrefs.GetInt("key_hs"));
		Assert.False(GlobalData.isInTutorial);
		// Both okay and ExitTutorial must leave the player neither in the tutorial nor in play.
		Run("click Buttons.Tutorial", "click Buttons.okay", "frames 2");
		Assert.False(GlobalData.isInTutorial || GlobalData.isInGamePlay);
		Run("click Buttons.Tutorial", "click Buttons.ExitTutorial", "frames 2");
		Assert.False(GlobalData.isInTutorial || GlobalData.isInGamePlay);
	}
}
