// Stands in for the OpenFeint online leaderboard service (a sign-in service that can't be had
// here): it keeps the scores submitted to it and writes a leaderboard out when asked to show it.
public static class OpenFeint
{
	private static OnlineLeaderboards _leaderboards = new OnlineLeaderboards("OpenFeint");

	public static void SubmitScore(string leaderboardId, long score) { _leaderboards.Submit(leaderboardId, score); }

	public static void ShowLeaderboard(string leaderboardId) { _leaderboards.Show(leaderboardId); }
}
