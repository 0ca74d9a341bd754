using System.Runtime.InteropServices;

/// <summary>
/// Game Center leaderboards, native on iOS.
/// </summary>
public static class TJGameCenter {

	[DllImport ("__Internal", EntryPoint = "ReportScore")]
	public extern static void ReportScore (string leaderboardId, long score);

	[DllImport ("__Internal", EntryPoint = "ShowLeaderboard")]
	public extern static void ShowLeaderboard ();
}
