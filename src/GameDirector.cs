using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Records the end of a match. A rated match moves Rating by the points, up on a win and down on a
/// loss, and keeps the winning streak in Rensyo; a friend match changes neither.
/// </summary>
public class GameDirector : MonoBehaviour {

	public void recordResult(bool isWin, int point) {
		int rating = ObscuredPrefs.GetInt ("Rating", 1500);
		int ratingMax = ObscuredPrefs.GetInt ("RatingMax", rating);
		rating += isWin ? point : -point;
		ObscuredPrefs.SetInt ("Rating", rating);
		ObscuredPrefs.SetInt ("RatingMax", Math.Max (rating, ratingMax));
		ObscuredPrefs.SetInt ("Rensyo", isWin ? ObscuredPrefs.GetInt ("Rensyo", 0) + 1 : 0);
		EndMatch ();
	}

	public void recordResultFriend(bool isWin, int point) {
		EndMatch ();
	}

	// PlayingNow goes back to 0, or every title load would record the match again.
	private void EndMatch() {
		ObscuredPrefs.SetInt ("PlayingNow", 0);
		ObscuredPrefs.SetInt ("PlayCount", ObscuredPrefs.GetInt ("PlayCount", 0) + 1);
	}
}
