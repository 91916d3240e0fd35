using System;
using UnityEngine;

/// <summary>
/// Signs in to the platform's leaderboard service and shows its leaderboard.
/// </summary>
public static class RankingUtility {

	public static void Auth(Action<bool> callback) {
		Social.localUser.Authenticate (success => {
			if (callback != null) {
				callback (success);
			}
		});
	}

	public static void ShowLeaderboardUI() {
		Social.ShowLeaderboardUI ();
	}
}
