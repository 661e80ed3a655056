/// <summary>
/// The app's constants: links, leaderboard ids and Tapjoy keys. Placeholders stand where the
/// published app had its own ids.
/// </summary>
public static class APPDATA
{
	public static class DATA
	{
		public const string APP_URL = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
		public const string FB_Page = "https://www.facebook.com/YOUR_PAGE_ID";
	}

	public static class LEADERBOAD
	{
		// Index 0 is the best-catch board.
		public static readonly string[] IDS = new string[] { "YOUR_LEADERBOARD_ID_BEST_CATCH" };
	}

	public static class TAPJOY
	{
		public const string SDKKEY = "YOUR_TAPJOY_SDK_KEY";
		// Placement names; the manager tells the placements apart by them, so they must differ.
		public const string VIDEO = "YOUR_VIDEO_PLACEMENT_ID";
		public const string WALL = "YOUR_OFFERWALL_PLACEMENT_ID";
		public const string INFO = "YOUR_INFO_PLACEMENT_ID";
	}
}
