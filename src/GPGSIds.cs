/// <summary>
/// Holds string constants, seven for leaderboards and five for achievements, so code that posts
/// scores or unlocks achievements can name each target by field instead of repeating the literal
/// ID; every value is a compile-time const, so it is copied into any assembly that references it.
/// </summary>
public static class GPGSIds {
	public const string leaderboard_total_wins = "YOUR_LEADERBOARD_TOTAL_WINS_ID";
	public const string leaderboard_winning_streaknew = "YOUR_LEADERBOARD_WINNING_STREAKNEW_ID";
	public const string leaderboard_rate = "YOUR_LEADERBOARD_RATE_ID";
	public const string achievement_safsda = "YOUR_ACHIEVEMENT_SAFSDA_ID";
	public const string achievement_tess = "YOUR_ACHIEVEMENT_TESS_ID";
	public const string achievement_tes = "YOUR_ACHIEVEMENT_TES_ID";
	public const string leaderboard_wins_per_day = "YOUR_LEADERBOARD_WINS_PER_DAY_ID";
	public const string leaderboard_wins_per_daynew = "YOUR_LEADERBOARD_WINS_PER_DAYNEW_ID";
	public const string leaderboard_ratenew = "YOUR_LEADERBOARD_RATENEW_ID";
	public const string achievement_dfs = "YOUR_ACHIEVEMENT_DFS_ID";
	public const string leaderboard_winning_streak = "YOUR_LEADERBOARD_WINNING_STREAK_ID";
	public const string achievement_safsa = "YOUR_ACHIEVEMENT_SAFSA_ID";
}
