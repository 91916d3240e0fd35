/*
 * Declares a player-life source: reading lives and the timers for the next life and unlimited
 * play, plus spending, granting and extending lives.
 */
using System;

public interface IPlayerDataProvider {
	int GetPlayerLives();
	TimeSpan? GetUnlimTimeSpan();
	bool CanIncreaseLifeByTime();
	void GiveNewLife();
	TimeSpan? GetNextLifeTimeSpan();
	void ConsumeLife(int count = 1);
	void AddUnlimTime(float unlimHours);
	void GiveNewLifeWith(int count = 1, bool ignoreMax = false);
	void AddButtonPressed();
	void GiveNewLifeWith2(int count = 1, bool updatetime = false, bool ignoreMax = false);
}
