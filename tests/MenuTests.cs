/*
 * Covers the menu side of the game through the console host: the stats page, rate prompt, sound
 * and music switches, sharing, social and quest buttons, clearing data, scene navigation and the
 * sliding panels. Each test clicks named handlers and advances frames. It then checks saved
 * settings, the star balance, the active scene or the console output.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	[Fact]
	public void StatsPageShowsTheSavedFigures()
	{
		// Worked figures: the average 25 over 4 games is expected as "6", and 3605 seconds is 3600
		// + 5, shown as "1h 0m 5s".
		StartWith("key_hs=9", "stat_GamePlayed=4", "stat_TotalScore=25", "stat_TimeSpent=3605");
		Run("click Buttons.StatPressed", "frames 2");
		StatPage page = Active<StatPage>();
		Assert.Equal(new[] { "9", "4", "25", "6", "1h 0m 5s" },
			new[] { page.UIBestScore.text, page.UIGamePlayed.text, page.UITotalScore.text, page.UIAvg.text, page.UITimeSpent.text });
	}

	[Fact]
	public void RatePromptAfterThirtyGames()
	{
		// With 29 games saved, this death ends the thirtieth game, and the test expects the RATE
		// popup in the menu status line.
		StartWith("stat_GamePlayed=29");
		Assert.Contains("[Menu] score 0 | best 0 | stars 0 | popup RATE", Run("click Buttons.Play", "frames 20", "enter Obstacle", "frames 70"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Run("click Notification.Submit", "frames 30"));
		// Submitting the prompt opens the store page and must store 1 under the review key.
		Assert.Equal(1, PlayerPrefs.GetInt(RateApp.REVIEW_KEY));
		// Once the review flag is 1, a further death must not bring the prompt back.
		Assert.DoesNotContain("popup RATE", Run("click Buttons.Play", "frames 20", "enter Obstacle", "frames 70"));
		// Resetting the flag to 0 shows that the Rate button opens the store on its own and sets
		// the flag again.
		PlayerPrefs.SetInt(RateApp.REVIEW_KEY, 0);
		Assert.Contains("OpenURL https://play.google.com", Run("click Buttons.Rate"));
		Assert.Equal(1, PlayerPrefs.GetInt(RateApp.REVIEW_KEY));
	}

	[Fact]
	public void SoundAndMusicTogglesAreSaved()
	{
		// Sound is switched off before the button sound is asked for, so it must not play at all.
		Run("click Buttons.ToggleSound", "click Buttons.PlaySound");
		Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
		Assert.Equal(0, SoundManager.Instance.buttonSound.playCount);
		Run("click PauseButtons.ToggleAudio");
		Assert.Equal(1, PlayerPrefs.GetInt("isSound"));
		Assert.Equal(1, SoundManager.Instance.buttonSound.playCount);
		Run("click PauseButtons.ToggleMusic");
		Assert.Equal(0, PlayerPrefs.GetInt("isMusic"));
		Assert.True(SoundManager.Instance.bgSound1.mute);
		// StartWith restarts the host, so the pause buttons must read the saved music setting of 0
		// when they are built.
		StartWith("isMusic=0");
		PauseButtons buttons = Active<PauseButtons>();
		Assert.False(buttons.musicOnButton.activeSelf);
		Assert.True(buttons.musicOffButton.activeSelf);
	}

	[Fact]
	public void ShareAsksForPermissionThenShares()
	{
		// The first Share click only asks for the storage permission, so no share line appears
		// yet.
		Assert.DoesNotContain("share:", Run("click Buttons.Share"));
		Assert.True(ListButton.Instance.val);
		// Within 30 frames the permission is reported granted and the share goes out with the
		// game's title and message.
		string output = Run("frames 30");
		Assert.Contains("permission android.permission.WRITE_EXTERNAL_STORAGE granted", output);
		Assert.Contains("share: " + Messages.shared_title + " / " + Messages.download_this_amazing_game, output);
		Assert.Contains("share: ", Run("click Permission.OpenPermissionPopup"));
	}

	[Fact]
	public void SocialButtons()
	{
		Assert.Contains("leaderboard", Run("click Buttons.LeaderBoard"));
		Assert.Contains("achievements", Run("click Buttons.Achievement"));
		Run("click Buttons.InviteOnFB");
		// The invite is expected to leave a balance of 25 stars and to show the celebration.
		Assert.Equal(25, Stars);
		Assert.True(BonusCurrency.Instance.celebration.activeSelf);
		Assert.Contains("facebook", Run("click Buttons.ScoreShare"));
		Assert.Contains("OpenURL https://www.facebook.com/", Run("click Buttons.Like"));
		Assert.Contains("more games", Run("click Buttons.More"));
	}

	[Fact]
	public void QuestMilestoneGrantsItsStarsOnce()
	{
		// The "star 10" arguments are passed to the quest event handler; viewing quests must then
		// report a completed quest.
		Run("click AQuestService.SendQuestEvent star 10");
		Assert.Contains("popup QUEST_COMPLETE", Run("click QuestService.ViewQuests"));
		Assert.True(Notification.Notify.UIQuestImage.activeSelf);
		Run("click Notification.Submit", "frames 30", "click Notification.ClosePopUp", "frames 60");
		// The milestone pays its stars once the popup is submitted and closed, leaving a balance
		// of 50.
		Assert.Equal(50, Stars);
		// Viewing quests again reports the quest as accepted, and the balance stays at 50, so the
		// reward is not paid twice.
		Assert.Contains("quest_accepted", Run("click QuestService.ViewQuests", "frames 30"));
		Assert.Equal(50, Stars);
	}

	[Fact]
	public void ClearDataEmptiesSettingsAndStars()
	{
		// "soomla.balance.vc" seeds the balance that Stars reads through IStore.GetBalance("vc").
		StartWith("key_hs=5", "soomla.balance.vc=70");
		Run("click Buttons.ClearData");
		Assert.Equal(0, Stars);
		Assert.False(PlayerPrefs.HasKey("key_hs"));
	}

	[Fact]
	public void ScenesNavigate()
	{
		// Pairs of entries: the button to click, then the scene name expected one frame later.
		string[] steps = { "Buttons.Purchase", "Purchase", "Buttons.Back", "Menu", "Buttons.StatPressed", "Stat",
			"Buttons.Home", "Menu", "Buttons.GoFortuneWheel", "IncentiveWheel", "Buttons.Level", "Level" };
		for (int i = 0; i < steps.Length; i += 2) {
			Run("click " + steps[i], "frames 1");
			Assert.Equal(steps[i + 1], Scene);
		}
		// Playing from the shop must come back to the Menu scene with gameplay already running.
		Run("click Buttons.Purchase", "frames 1", "click Buttons.PlayFromShop", "frames 20");
		Assert.Equal("Menu", Scene);
		Assert.True(GlobalData.isInGamePlay);
		Run("click Buttons.Language", "frames 1");
		Assert.Equal("Language", Scene);
		Run("click Buttons.Back", "frames 1");
		Assert.Equal("Menu", Scene);
		// A bare SwitchScene component added to a new object is expected to move the game to
		// Gameplay within two frames.
		new GameObject("Switch").AddComponent<SwitchScene>();
		Run("frames 2");
		Assert.Equal("Gameplay", Scene);
	}

	[Fact]
	public void MenuPanelsSlideAndToggle()
	{
		ListButton list = ListButton.Instance;
		Run("click ListButton.ValueChange", "frames 50");
		// The precision argument 2 compares the positions rounded to two decimal places.
		Assert.Equal(330, list.bar1.transform.localPosition.y, 2);
		Assert.Equal(-630, list.list.transform.localPosition.y, 2);
		// A second ValueChange click must bring the list back to -264, so the button toggles
		// between two positions.
		Run("click ListButton.ValueChange", "frames 50");
		Assert.Equal(-264, list.list.transform.localPosition.y, 2);
		Run("click ListButton.ValueChange2", "frames 50");
		Assert.Equal(330, list.gameService.transform.localPosition.y, 2);
		Run("click ContextMenu.HideCommonMenu", "frames 100");
		Assert.Equal(PV.VECTOR_M1000, ContextMenu.Instance.commonParent.transform.localPosition);
		// The two panel states are read first, so the test holds whichever way they started: each
		// button must flip its panel.
		bool fb = BonusCurrency.Instance.fbOptions.activeSelf, settings = BonusCurrency.Instance.settingsBar.activeSelf;
		Run("click Buttons.FaceBookOptions", "click Buttons.SettingsOptions", "frames 20");
		Assert.NotEqual(fb, BonusCurrency.Instance.fbOptions.activeSelf);
		Assert.NotEqual(settings, BonusCurrency.Instance.settingsBar.activeSelf);
		// With the offer time saved as now, the free offer stays hidden.
		BonusCurrency.SaveCurrentTime("DAILY_OFFER_TIME");
		Run("click ContextMenu.ShowReviveOption");
		Assert.False(BonusCurrency.Instance.freeOffer.activeSelf);
		// The time is stored as DateTime ticks in a string; setting it two days back makes the
		// free offer show.
		PlayerPrefs.SetString("DAILY_OFFER_TIME", System.DateTime.Now.AddDays(-2).Ticks.ToString());
		Run("click ContextMenu.ShowReviveOption");
		Assert.True(BonusCurrency.Instance.freeOffer.activeSelf);
	}
}
