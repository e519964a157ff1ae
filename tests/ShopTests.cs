/*
 * Covers the shop and currency flows through the HostTest harness: buying and selecting characters
 * with stars, the too-few-stars shake and video unlock, random unlock, market purchases that
 * succeed only when StandInMarket.Pays is set, restore progress, the gift count-up, the daily
 * offer and the free ruby. Outcomes are read from the Run output line, IStore ownership,
 * PlayerPrefs and UI objects.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ShopTests : HostTest
{
	/// <summary>
	/// Looks up the scene object named "char" plus the index and returns its PlayerInfo.
	/// </summary>
	PlayerInfo Item(int index) => Named("char" + index).GetComponent<PlayerInfo>();

	[Fact]
	public void ShopBuysACharacterWithStarsAndSelectsOwnedOnes()
	{
		Run("click Buttons.Free1000Gift", "click Buttons.Purchase", "frames 2");
		Assert.Equal(29, PurchasePage.hammers.Count);
		Assert.True(Item(3).lockedItemImage.activeSelf);
		// The first select of a locked character buys it, taking 1000 to 975, and marks it
		// current.
		Assert.Contains("[Purchase] score 0 | best 0 | stars 975 | popup SUCCESS", Run("click PlayerInfo.Select @char3"));
		Assert.True(IStore.IsPurchased("char3"));
		Assert.False(Item(3).lockedItemImage.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("CURRENT_CHAR"));
		// Selecting char4 buys it for another 25. Selecting the already owned char3 again costs
		// nothing and switches back, leaving 950 and char3's background colour.
		Run("click Notification.Submit", "frames 30", "click PlayerInfo.Select @char4", "click PlayerInfo.Select @char3", "frames 90");
		Assert.Equal(950, Stars);
		Assert.Equal(3, PlayerPrefs.GetInt("CURRENT_CHAR"));
		Assert.Equal(Item(3).bgColor, Manager.bgColor);
		Assert.Equal("950", PurchasePage.Instance.UIStarBalance.text);
	}

	[Fact]
	public void TooFewStarsShakesAndOffersTheVideoUnlock()
	{
		// With zero stars the select fails. It plays the warning sound, shakes Balance and reveals
		// the ad unlock, which then buys and selects char5.
		Run("click Buttons.Purchase", "frames 2", "click PlayerInfo.Select @char5", "frames 8");
		Assert.False(IStore.IsPurchased("char5"));
		Assert.True(SoundManager.Instance.notEnoughCurrency.playCount > 0);
		Assert.True(Named("Balance").GetComponent<Animation>().isPlaying);
		Assert.True(Item(5).adUnlock.activeSelf);
		Assert.Contains("popup SUCCESS", Run("click PlayerInfo.UnlockForAds @char5"));
		Assert.True(IStore.IsPurchased("char5"));
		Assert.Equal(5, PlayerPrefs.GetInt("CURRENT_CHAR"));
	}

	[Fact]
	public void UnlockRandomBuysOneLockedCharacter()
	{
		Run("click Buttons.Free1000Gift", "click Buttons.Purchase", "frames 2", "click Buttons.UnlockRandomCharacter");
		int owned = 0;
		// Exactly one of the 29 characters becomes owned, at the usual price of 25.
		for (int i = 0; i < 29; i++) if (IStore.IsPurchased("char" + i)) owned++;
		Assert.Equal(1, owned);
		Assert.Equal(975, Stars);
	}

	[Fact]
	public void MarketPurchasesAreUnpaidUnlessTheTestPays()
	{
		// While Pays is false, market items fail and ads stay enabled.
		Assert.Contains("popup ERROR: Oops!", Run("click Buttons.BuyStar"));
		Run("click Notification.Submit", "frames 30");
		Assert.Contains("popup ERROR: Oops!", Run("click Buttons.RemoveAD"));
		Assert.False(GlobalData.IsAdRemoved());
		StandInMarket.Pays = true;
		Run("click Notification.Submit", "frames 30", "click Buttons.BuyStar", "click Notification.Submit", "frames 30");
		Assert.Equal(1000, Stars);
		Assert.Contains("popup SUCCESS: Congratulations! / " + Messages.removed_all_ad, Run("click Buttons.RemoveAD"));
		Assert.True(GlobalData.IsAdRemoved());
		// After ads are removed, a round that ends on an obstacle shows no interstitial and hides
		// the revival button.
		string run = Run("click Notification.Submit", "frames 30", "click Buttons.Play", "frames 20", "enter Obstacle", "frames 70");
		Assert.DoesNotContain("ad: interstitial", run);
		Assert.False(Manager.Instance.revivalButton.activeSelf);
	}

	[Fact]
	public void RestoreShowsTheProgressBarThenTheResult()
	{
		Run("click Buttons.RestorePurchase");
		// The progress bar stays up until the restore result arrives 30 frames later, and the
		// error popup then hides it.
		Assert.True(Notification.Notify.UIParentProgressBar.activeSelf);
		Assert.Contains("popup ERROR: Oops! / " + Messages.there_was_a_problem_during_restore_purchase, Run("frames 30"));
		Assert.False(Notification.Notify.UIParentProgressBar.activeSelf);
	}

	[Fact]
	public void GiftCountsUpOnTheBalanceLabel()
	{
		Run("click Buttons.Free1000Gift");
		// The balance is credited at once, but the label counts up from "40". The plain star text
		// stays hidden until the count ends.
		Assert.Equal(1000, Stars);
		Assert.Equal("40", ScoreHandler.Instance.starShadow.text);
		Assert.False(ScoreHandler.Instance.star.gameObject.activeSelf);
		Run("frames 90");
		Assert.Equal("1000", ScoreHandler.Instance.starShadow.text);
		Assert.True(ScoreHandler.Instance.star.gameObject.activeSelf);
		Assert.Equal("1000", ScoreHandler.Instance.star.text);
	}

	[Fact]
	public void DailyOfferGivesStarsOnceADay()
	{
		Assert.True(BonusCurrency.Instance.freeOffer.activeSelf);
		Run("click Buttons.FreeOffer");
		Assert.Equal(25, Stars);
		Assert.True(BonusCurrency.Instance.celebration.activeSelf);
		Assert.True(PlayerPrefs.HasKey("DAILY_OFFER_TIME"));
		// After 130 frames the celebration has ended and the offer stays hidden while the saved
		// DAILY_OFFER_TIME holds.
		Run("frames 130");
		Assert.False(BonusCurrency.Instance.celebration.activeSelf);
		Assert.False(BonusCurrency.Instance.freeOffer.activeSelf);
	}

	[Fact]
	public void FreeRubyOnlyAtZeroBalance()
	{
		Run("click Stat.GiveFreeRuby");
		Assert.Equal(2000, Stars);
		// The balance is now nonzero, so the second call adds nothing.
		Run("click Stat.GiveFreeRuby");
		Assert.Equal(2000, Stars);
	}
}
