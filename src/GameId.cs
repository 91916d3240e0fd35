using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// This player's id, made on the first call and kept, and whether the ban list named it.
/// </summary>
public class GameId : MonoBehaviour {

	public string GetAndGenerateUserId() {
		string userId = ObscuredPrefs.GetString ("UserId");
		if (userId == string.Empty) {
			userId = Guid.NewGuid ().ToString ("N");
			ObscuredPrefs.SetString ("UserId", userId);
		}
		return userId;
	}

	public void ChangeToBanned() {
		ObscuredPrefs.SetBool ("isBanned", true);
	}

	public bool isBanned() {
		return ObscuredPrefs.GetBool ("isBanned", false);
	}
}
