/*
 * Exercises game rules through the HostTest harness: store purchases, the star count-up label,
 * stat text, rate-prompt thresholds, obstacle-row gaps, sprite animation and cropping, saved
 * preference keys, the level carousel and popup icons. Each test drives the game with Run commands
 * such as "click", "frames" and pointer moves, then reads statics, PlayerPrefs and UI text
 * directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : HostTest
{
	[Fact]
	public void StoreBuysWithStarsOrShowsOops()
	{
		// With no stars the purchase fails with the Oops popup. After 30 are given, buying leaves
		// 5, so char2 costs 25. Taking the last 5 shows that Stars reads the "vc" balance.
		Assert.False(IStore.IsPurchased("char2"));
		Assert.Contains("popup ERROR: Oops! / " + Messages.there_was_a_problem_during_purchase, Run("click IStore.Buy char2"));
		Run("click Notification.Submit", "frames 30");
		IStore.Give("vc", 30);
		Assert.Contains("popup SUCCESS", Run("click IStore.Buy char2"));
		Assert.True(IStore.IsPurchased("char2"));
		Assert.Equal(5, IStore.GetBalance("vc"));
		IStore.Take("vc", 5);
		Assert.Equal(0, Stars);
	}

	[Fact]
	public void CountUpStepsAndRemainder()
	{
		// The label starts counting at "4" instead of jumping to 110, and reaches the exact total
		// after 90 frames.
		Run("click PurchaseAnim.GiveCurrency 110");
		Assert.Equal("4", ScoreHandler.Instance.starShadow.text);
		Run("frames 90");
		Assert.Equal("110", ScoreHandler.Instance.starShadow.text);
		// The second count starts from the settled 110, so its first step shows "111".
		Run("click PurchaseAnim.GiveCurrency 20");
		Assert.Equal("111", ScoreHandler.Instance.starShadow.text);
		// After 90 frames the label is at 130; taking 110 first shows "126", then counts down to
		// the remaining 20.
		Run("frames 90", "click PurchaseAnim.TakeCurrency 110");
		Assert.Equal("126", ScoreHandler.Instance.starShadow.text);
		Run("frames 90");
		Assert.Equal("20", ScoreHandler.Instance.starShadow.text);
		Assert.Equal(20, Stars);
	}

	[Fact]
	public void StatFormats()
	{
		int[] seconds = { 59, 125, 3605, 90000 };
		// Hours are not folded into days: 90000 seconds shows as "25h 0m 0s". Zero units between
		// larger ones are still printed, as in "1h 0m 5s".
		string[] shown = { "59s", "2m 5s", "1h 0m 5s", "25h 0m 0s" };
		for (int i = 0; i < seconds.Length; i++) {
			PlayerPrefs.SetInt(Stat.TIME_SPENT, seconds[i]);
			Assert.Equal(shown[i], Stat.GetTimeSpent());
		}
		Assert.Equal("0", Stat.GetAVG());
	}

	[Fact]
	public void RatePromptThresholdsGrowAndStopAfterRating()
	{
		// The prompt fires at 30 and 60 games but not at 29 or 59. RateCount goes up once per
		// prompt, which is why it ends at 2.
		int[] played = { 29, 30, 59, 60 };
		bool[] asks = { false, true, false, true };
		for (int i = 0; i < played.Length; i++) {
			PlayerPrefs.SetInt(Stat.GAME_PLAYED, played[i]);
			Assert.Equal(asks[i], RateApp.CheckForReviewApp());
		}
		Assert.Equal(2, PlayerPrefs.GetInt("RateCount"));
		// Once REVIEW_KEY is set, no game count brings the prompt back.
		PlayerPrefs.SetInt(RateApp.REVIEW_KEY, 1);
		PlayerPrefs.SetInt(Stat.GAME_PLAYED, 500);
		Assert.False(RateApp.CheckForReviewApp());
	}

	[Fact]
	public void RowGapsStayInBounds()
	{
		Run("click Buttons.Play", "frames 20");
		Obstacle row = StandIn.Objects.Select(o => o.GetComponent<Obstacle>()).First(o => o && o.name.EndsWith("(Clone)"));
		for (int i = 0; i < 300; i++) {
			// Score cycles from 0 to 79 and rotation alternates. Because 80 is even, clockwise
			// rows only see even scores and anticlockwise rows only odd ones.
			ScoreManager.score = i % 80;
			row.rot = i % 2 == 0 ? OBS_ROT.CW : OBS_ROT.ACW;
			row.RandomObs(row.transform);
			Assert.InRange(PlayerMovement.Instance.counter, -19, 19);
			Assert.InRange(PlayerMovement.lastPos, 0, 4);
			// The half gap shrinks with score and stops at 0.7. For example, clockwise at score 40
			// gives 1 - 0.4 = 0.6, clamped to 0.7 for a gap of 1.4. Anticlockwise at 40 gives 0.8
			// for a gap of 1.6.
			float clear = Mathf.Max(0.7f, 1 - ScoreManager.score * (row.rot == OBS_ROT.ACW ? 0.005f : 0.01f));
			float gap = row.transform.GetChild(0).localPosition.x - row.transform.GetChild(1).localPosition.x;
			Assert.Equal(2 * clear, gap, 3);
		}
	}

	[Fact]
	public void AnimationFramesBounceBetweenTheEnds()
	{
		Sprite[] sprites = Enumerable.Range(0, 3).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
		var anim = new MyAnimation { sprites = sprites };
		var frames = new int[8];
		for (int i = 0; i < frames.Length; i++) {
			frames[i] = System.Array.IndexOf(sprites, anim.GetCurrentFrame());
			anim.PlayNextFrame();
		}
		// Frames bounce between the ends and show each end frame twice: 0,1,2,2,1,0,0,1.
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 0, 0, 1 }, frames);
	}

	[Fact]
	public void TextureFromSpriteCopiesItsRegion()
	{
		var atlas = new Texture2D(4, 2);
		atlas.SetPixel(2, 0, Color.red);
		// Atlas pixel (2,0) lies at the crop's origin, so the copy is 2 wide and red at (0,0).
		Sprite part = Sprite.Create(atlas, new Rect(2, 0, 2, 2), Vector2.zero);
		Texture2D copy = PlayerMovement.textureFromSprite(part);
		Assert.Equal(2, copy.width);
		Assert.Equal(Color.red, copy.GetPixel(0, 0));
		// A sprite covering the whole texture returns the atlas itself rather than a copy.
		Assert.Same(atlas, PlayerMovement.textureFromSprite(Sprite.Create(atlas, new Rect(0, 0, 4, 2), Vector2.zero)));
	}

	[Fact]
	public void SavedCharacterAndBestScoreKeysAgree()
	{
		// A CURRENT_CHAR of 4 saved in prefs must reach Manager.currCharacter when play starts,
		// and the best score is stored under "key_hs".
		StartWith("CURRENT_CHAR=4");
		Run("click Buttons.Play");
		Assert.Equal(4, Manager.currCharacter);
		ScoreManager.score = 7;
		ScoreManager.Instance.SetHighScore();
		Assert.Equal(7, PlayerPrefs.GetInt("key_hs"));
	}

	[Fact]
	public void CarouselMakesOneDotPerCellAndSnapsAfterADrag()
	{
		string output = Run("click Buttons.Level", "frames 5");
		Assert.DoesNotContain("error", output);
		ScrollRectSnap snap = Active<ScrollRectSnap>();
		Transform dots = snap.pagination.transform;
		// Three cells give three dots, all active.
		Assert.Equal(3, dots.childCount);
		Assert.True(Enumerable.Range(0, 3).All(i => dots.GetChild(i).gameObject.activeSelf));
		// A dot counts as selected when its Image child has the RGB(26,188,156) colour.
		int[] Selected() => Enumerable.Range(0, 3)
			.Where(i => dots.GetChild(i).Find("Image").GetComponent<UnityEngine.UI.Image>().color.Equals(Colors.RGB(26, 188, 156))).ToArray();
		Assert.Equal(new[] { 0 }, Selected());
		// A leftward drag from 2 to -2 followed by release snaps the view to -300 and selects the
		// second dot.
		Run("down 2", "move 1", "move 0", "move -1", "move -2", "up", "frames 90");
		Assert.Equal(-300, snap.itemView.GetComponent<RectTransform>().anchoredPosition.x, 1);
		Assert.Equal(new[] { 1 }, Selected());
	}

	[Fact]
	public void PopUpIconsDoNotCarryOver()
	{
		Notification n = Notification.Notify;
		// Each popup clears the icon of the previous type, so only the error icon remains visible.
		n.OpenPopUp("t", "d", Notification.TYPE.QUEST_COMPLETE);
		n.OpenPopUp("t", "d", Notification.TYPE.SUCCESS);
		Assert.False(n.UIQuestImage.activeSelf);
		n.OpenPopUp("t", "d", Notification.TYPE.TIME_UP);
		n.OpenPopUp("t", "d", Notification.TYPE.ERROR);
		Assert.False(n.UITimeUp.activeSelf);
		Assert.True(n.UIErrorImage.activeSelf);
	}
}
