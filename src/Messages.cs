/// <summary>
/// The game's texts, one field per key (read by Localize; fields, not constants, so
/// Localize.GetMemberName can see their names).
/// </summary>
public static class Messages {
	/// <summary>
	/// Each field's name is the key Localize looks it up by, so renaming a field breaks every
	/// lookup of the old key, because GetField then returns null.
	/// </summary>
	public static string accept = "Accept";
	public static string access_permission = "Permission needed";
	public static string congratulation = "Congratulations!";
	public static string download_this_amazing_game = "Download this amazing game and try to beat my score!";
	public static string enjoying_the_game = "Enjoying the game? Please take a moment to rate it.";
	public static string later = "Later";
	public static string needs_read_write = "Sharing needs permission to read and write your storage.";
	public static string no = "No";
	public static string ok = "OK";
	public static string oops = "Oops!";
	public static string paused = "Paused";
	/// <summary>
	/// The key need not match its text: the key rate gives "Rate us".
	/// </summary>
	public static string rate = "Rate us";
	public static string removed_all_ad = "All ads have been removed.";
	public static string restored_all_items = "All your purchases have been restored.";
	public static string resume = "Resume";
	public static string resume_game = "Tap resume to go on playing.";
	public static string share_anyway = "Share anyway";
	public static string shared_title = "Look at this game!";
	public static string successfully_purchased = "Successfully purchased.";
	public static string there_was_a_problem_during_purchase = "There was a problem during the purchase.";
	public static string there_was_a_problem_during_restore_purchase = "There was a problem while restoring your purchases.";
	public static string yes = "Yes";
}
