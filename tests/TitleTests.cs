// The splash and title screens: a test for each thing they do, then the rules that they rest on.
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TitleTests : SceneTest {
	static Action<bool> RecordingHandler() {
		// Reads the private static ReadyForRecording delegate through reflection. The tests can
		// then check which object registered it and call it directly.
		return (Action<bool>)typeof(Everyplay).GetField("ReadyForRecording", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	static string History() {
		// Joins the three history slots with commas, so empty slots show as adjacent commas, as in
		// "abcd,,".
		return ObscuredPrefs.GetString("historyword1") + "," + ObscuredPrefs.GetString("historyword2") + "," + ObscuredPrefs.GetString("historyword3");
	}

	[Fact]
	public void Boot_ReachesTitleScene_AtOnce_AfterOneSecond_OrOnResume() {
		Host.Launch();
		Assert.Equal("TitleScene", Application.loadedLevelName);

		// While the splash screen shows, 1.0 s of frames still leaves SplashScene loaded. The
		// title appears after the third half-second frame.
		Application.isShowingSplashScreen = true;
		Host.Launch();
		Host.Frame(0.5f);
		Host.Frame(0.5f);
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Host.Frame(0.5f);
		Assert.Equal("TitleScene", Application.loadedLevelName);

		Host.Launch();
		// A resume while the splash still shows keeps the splash. After the splash ends, a pause
		// also keeps it, and only the next resume loads the title.
		Host.Run("press EmptyManager.OnApplicationPause false");
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Application.isShowingSplashScreen = false;
		Host.Run("press EmptyManager.OnApplicationPause true");
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Host.Run("press EmptyManager.OnApplicationPause false");
		Assert.Equal("TitleScene", Application.loadedLevelName);
	}

	[Fact]
	public void TitleOpens_ClampsRatingOnce_ShowsRateAndName_SignsInOncePerLaunch() {
		ObscuredPrefs.SetInt("Rating", 1850);
		ObscuredPrefs.SetInt("Rensyo", 12);
		ObscuredPrefs.SetString("PlayerName", "Taro");
		// At launch, a stored rating of 1850 is shown and stored as 1700 for both rating and
		// record. A streak of 12 drops to 10.
		Host.Launch();
		Assert.Equal("Rating:1700 Record:1700", Get<Text>("RateText").text);
		Assert.Equal(10, ObscuredPrefs.GetInt("Rensyo"));
		Assert.Equal("Taro", Get<InputField>("NameInputField").text);
		Assert.NotEmpty(Get<TextMeshProUGUI>("TitleText1").text);
		Assert.NotEmpty(Get<TextMeshProUGUI>("TitleText2").text);
		Assert.NotNull(GameObject.Find("PlayButton"));
		Assert.Null(GameObject.Find("PlayButtoniPad"));
		Assert.Contains("PhotonNetwork: disconnected", Output);
		Assert.Same(Get<TitleManager>("TitleManager"), RecordingHandler().Target);

		// Reloading the title within the same launch keeps 1850. This shows that the cap applies
		// only once per launch.
		ObscuredPrefs.SetInt("Rating", 1850);
		Host.Load("TitleScene");
		Assert.Equal("Rating:1850 Record:1850", Get<Text>("RateText").text);
		// Reloading does not ask for sign-in again, but a fresh launch does, which brings the
		// count to 2.
		Assert.Single(Regex.Matches(Output, "sign-in asked"));
		Host.Launch();
		Assert.Equal(2, Regex.Matches(Output, "sign-in asked").Count);
	}

	[Fact]
	public void IPad_ScalesButtons_SwapsPlayButton_AndButtonVolumesMatchSetting() {
		SystemInfo.deviceModel = "iPad8,1";
		PlayerPrefs.SetFloat("soundvolume", 0.5f);
		Host.Launch();
		// On an iPad model the three side buttons shrink to 0.8, and the iPad play button replaces
		// the normal one.
		Assert.Equal(0.8f, Get<Transform>("RankingButton").localScale.x);
		Assert.Equal(0.8f, Get<Transform>("ReviewButton").localScale.y);
		Assert.Equal(0.8f, Get<Transform>("RestoreButton").localScale.x);
		Assert.Null(GameObject.Find("PlayButton"));
		// The iPad play button already carries the stored volume of 0.5 at launch, before
		// AdjustSoundVolume is called.
		Assert.Equal(0.5f, Get<AudioSource>("PlayButtoniPad").volume);

		Get<TitleManager>("TitleManager").AdjustSoundVolume();
		Assert.Equal(0.5f, Get<AudioSource>("PlayButtoniPad").volume);
		Assert.Equal(0.5f, Get<AudioSource>("RankingButton").volume);
		Assert.Equal(0.5f, Get<AudioSource>("ButtonSound").volume);
		Assert.Equal(0.5f, Get<AudioSource>("BubbleButtonSound").volume);
	}

	[Fact]
	public void CutOffMatch_IsRecordedAsLossOnce_RatedOrFriend() {
		// A stored PlayingNow of 1 means a match was cut off. Launching clears the flag and the
		// streak and counts one play, while the rating stays at the default of 1500.
		ObscuredPrefs.SetInt("PlayingNow", 1);
		ObscuredPrefs.SetInt("Rensyo", 3);
		Host.Launch();
		Assert.Equal(0, ObscuredPrefs.GetInt("PlayingNow"));
		Assert.Equal(0, ObscuredPrefs.GetInt("Rensyo"));
		Assert.Equal("Rating:1500 Record:1500", Get<Text>("RateText").text);
		// The reload counts no second play, because PlayingNow was already cleared.
		Host.Load("TitleScene");
		Assert.Equal(1, ObscuredPrefs.GetInt("PlayCount"));

		ObscuredPrefs.SetInt("PlayingNow", 1);
		ObscuredPrefs.SetInt("Rensyo", 4);
		// A cut-off friend match is also counted as a play, but the streak of 4 is kept.
		ObscuredPrefs.SetBool("isFriendMatch", true);
		Host.Load("TitleScene");
		Assert.Equal(0, ObscuredPrefs.GetInt("PlayingNow"));
		Assert.Equal(4, ObscuredPrefs.GetInt("Rensyo"));
		Assert.Equal(2, ObscuredPrefs.GetInt("PlayCount"));
	}

	[Fact]
	public void RatedResult_MovesRatingByPoints_KeepsRecordAndStreak() {
		Host.Launch();
		GameDirector director = Get<GameDirector>("GameDirector");
		// A win of 16 takes 1500 to 1516, which also becomes the record. A loss of 20 then gives
		// 1496, while the record stays 1516 and the streak resets to 0.
		director.recordResult(true, 16);
		Assert.Equal(1, ObscuredPrefs.GetInt("Rensyo"));
		director.recordResult(false, 20);
		Assert.Equal(0, ObscuredPrefs.GetInt("Rensyo"));
		Host.Load("TitleScene");
		Assert.Equal("Rating:1496 Record:1516", Get<Text>("RateText").text);
	}

	[Fact]
	public void PlayerName_TypedAndClosed_IsTrimmedAndKept() {
		Host.Launch();
		Host.Run("press TitleManager.showNamePanel");
		Assert.NotNull(GameObject.Find("NameBackPanel"));
		// The name panel opens at a scale of 0.65.
		Assert.Equal(0.65f, Get<Transform>("NamePanel").localScale.x);
		// The leading and trailing spaces are trimmed before saving. Closing also stores
		// FirstInputName as 1 and hides the panel.
		Host.Run("set NameInputField   Hanako  ");
		Host.Run("press TitleManager.closeNamePanel");
		Assert.Equal("Hanako", ObscuredPrefs.GetString("PlayerName"));
		Assert.Equal(1, ObscuredPrefs.GetInt("FirstInputName"));
		Assert.Null(GameObject.Find("NameBackPanel"));
		Assert.False(Get<TitleManager>("TitleManager").showingPanelNow);

		Host.Launch();
		Assert.Equal("Hanako", Get<InputField>("NameInputField").text);
	}

	[Fact]
	public void NameRules_NothingStored_BlankClose_EmptyOrSpacedEnd() {
		Host.Launch();
		TitleManager title = Get<TitleManager>("TitleManager");
		// With no stored name, the field shows "No name" while the stored value stays empty.
		Assert.Equal("No name", Get<InputField>("NameInputField").text);
		Assert.Equal(string.Empty, ObscuredPrefs.GetString("PlayerName"));

		Host.Run("set NameInputField    ");
		// closeNamePanel stores "No Name", with a capital N, for an all-space field. EndInputName
		// keeps two spaces as they are and falls back to "No Name" only when the field is empty.
		title.closeNamePanel();
		Assert.Equal("No Name", ObscuredPrefs.GetString("PlayerName"));
		Host.Run("set NameInputField   ");
		title.EndInputName();
		Assert.Equal("  ", ObscuredPrefs.GetString("PlayerName"));
		Host.Run("set NameInputField");
		title.EndInputName();
		Assert.Equal("No Name", ObscuredPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void RandomMatch_OnceBanListChecked_GoesToGameScene() {
		ObscuredPrefs.SetBool("checked", true);
		ObscuredPrefs.SetBool("isFriendMatch", true);
		Host.Launch();
		// With the ban list already checked, a random match loads the game scene and clears the
		// friend-match flag.
		Host.Run("press TitleManager.ToGameScene");
		Assert.Equal(Host.gameScene, Application.loadedLevelName);
		Assert.False(ObscuredPrefs.GetBool("isFriendMatch"));
	}

	[Fact]
	public void RandomMatch_Alerts_WhenUnchecked_Offline_OrBanned() {
		Host.Launch();
		// An unchecked ban list gives a Network Error alert, and so does being offline. Carrier
		// data counts as online, so the banned case reaches the ban alert and stays on the title.
		Host.Run("press TitleManager.ToGameScene");
		Assert.Single(Regex.Matches(Output, "Alert: Network Error"));
		ObscuredPrefs.SetBool("checked", true);
		Application.internetReachability = NetworkReachability.NotReachable;
		Host.Run("press TitleManager.ToGameScene");
		Assert.Equal(2, Regex.Matches(Output, "Alert: Network Error").Count);
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Host.Run("press GameId.ChangeToBanned");
		Host.Run("press TitleManager.ToGameScene");
		Assert.Contains("Alert: Ban / Sorry, You are banned. [OK]", Output);
		Assert.Equal("TitleScene", Application.loadedLevelName);
	}

	[Fact]
	public void FriendMatch_DropsSpaces_KeepsWordAndHistory_GoesToGameScene() {
		Host.Launch();
		Host.Run("set RoomInputField ab c\u3000d");
		Host.Run("press TitleManager.JoinFriendRoomWithWord");
		Assert.Equal(Host.gameScene, Application.loadedLevelName);
		Assert.Equal("abcd", ObscuredPrefs.GetString("roomword"));
		Assert.Equal("abcd", ObscuredPrefs.GetString("roomname"));
		Assert.True(ObscuredPrefs.GetBool("isFriendMatch"));
		Assert.Equal("abcd,,", History());
	}

	[Fact]
	public void HistoryWords_KeepTheThreeNewest_NewestFirst() {
		Host.Launch();
		GameObject title = GameObject.Find("TitleManager");
		// New words go to the front. A repeated word moves to the front: "c,b,a" plus "b" gives
		// "b,c,a". The front word again or an empty word changes nothing, and a fourth distinct
		// word pushes out the oldest.
		foreach (string word in new[] { "a", "b", "c" }) title.SendMessage("SaveHistoryWord", word);
		Assert.Equal("c,b,a", History());
		title.SendMessage("SaveHistoryWord", "b");
		Assert.Equal("b,c,a", History());
		title.SendMessage("SaveHistoryWord", "a");
		Assert.Equal("a,b,c", History());
		title.SendMessage("SaveHistoryWord", "a");
		title.SendMessage("SaveHistoryWord", string.Empty);
		Assert.Equal("a,b,c", History());
		title.SendMessage("SaveHistoryWord", "d");
		Assert.Equal("d,a,b", History());
	}

	[Fact]
	public void FriendPanel_ShowsLanguageTexts_HistoryButtons_PressFillsField() {
		ObscuredPrefs.SetString("historyword1", "abc");
		ObscuredPrefs.SetString("historyword2", "xyz");
		Host.Launch();
		Assert.NotNull(GameObject.Find("FriendTextEn2"));
		Assert.Null(GameObject.Find("FriendTextJap3"));
		// Only filled slots get a button. Slot 2 shows "History: " followed by its word, and
		// pressing that button copies the word into the room field.
		Host.Run("press FriendMatchInfo.PrepareHistoryButtons");
		Assert.Equal("History: xyz", Get<Text>("HistoryButtonText2").text);
		Assert.NotNull(GameObject.Find("HistoryButton2"));
		Assert.Null(GameObject.Find("HistoryButton3"));
		Host.Run("press FriendMatchInfo.HistoryButton2Pressed");
		Assert.Equal("xyz", Get<InputField>("RoomInputField").text);

		// In Japanese the English texts are hidden and TitleText1 is empty. The rate and history
		// labels switch to their Japanese forms.
		Application.systemLanguage = SystemLanguage.Japanese;
		Host.Load("TitleScene");
		Assert.Null(GameObject.Find("FriendTextEn1"));
		Assert.NotNull(GameObject.Find("FriendTextJap3"));
		Assert.Empty(Get<TextMeshProUGUI>("TitleText1").text);
		Assert.StartsWith("レート:1500", Get<Text>("RateText").text);
		Host.Run("press FriendMatchInfo.PrepareHistoryButtons");
		Assert.Equal("履歴: abc", Get<Text>("HistoryButtonText1").text);
	}

	[Fact]
	public void Leaderboard_IsAskedFor() {
		Host.Launch();
		Host.Run("press TitleManager.ShowLeaderBoard");
		Assert.Contains("leaderboard was asked for", Output);
	}

	[Fact]
	public void Review_SetsFlag_OpensTheStoreOfThePlatform() {
		Host.Launch();
		// Writing a review stores review as 1 and opens the store page of the platform. On Linux
		// the flag is still set after the wipe, but no URL opens, so only two URLs appear in
		// total.
		Host.Run("press TitleManager.WriteReview");
		Assert.Equal(1, ObscuredPrefs.GetInt("review"));
		Assert.Contains("OpenURL: market://details?id=", Output);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Host.Run("press TitleManager.WriteReview");
		Assert.Contains("OpenURL: https://itunes.apple.com/", Output);
		Application.platform = RuntimePlatform.LinuxPlayer;
		PlayerPrefs.DeleteAll();
		Host.Run("press TitleManager.WriteReview");
		Assert.Equal(1, ObscuredPrefs.GetInt("review"));
		Assert.Equal(2, Regex.Matches(Output, "OpenURL").Count);
	}

	[Fact]
	public void Settings_LoadBothVolumes_SlidersSave_CloseAppliesSound() {
		Host.Launch();
		// Opening the settings loads the default volumes of 0.8 and 1 and saves the BGM default at
		// once.
		Host.Run("press SettingViewDirector.SettingButtonPressed");
		Assert.Equal(0.8f, Get<Slider>("BGMSlider").value);
		Assert.Equal(1f, Get<Slider>("SoundSlider").value);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("bgmvolume"));
		// The BGM slider changes the music volume right away. The sound slider reaches the buttons
		// only on close, which also moves the panel to y -1427.
		Host.Run("set BGMSlider 0.3");
		Assert.Equal(0.3f, Get<AudioSource>("MainSoundScript").volume);
		Host.Run("set SoundSlider 0.5");
		Assert.Equal(1f, Get<AudioSource>("ButtonSound").volume);
		Host.Run("press SettingViewDirector.CloseButtonPressed");
		Assert.Equal(0.5f, Get<AudioSource>("ButtonSound").volume);
		Assert.Equal(0.5f, Get<AudioSource>("PlayButton").volume);
		Assert.Equal(-1427f, Get<Transform>("SettingPanel").position.y);

		// The slider values persist across a new launch.
		Host.Launch();
		Host.Run("press SettingViewDirector.SettingButtonPressed");
		Assert.Equal(0.3f, Get<Slider>("BGMSlider").value);
		Assert.Equal(0.5f, Get<Slider>("SoundSlider").value);
	}

	[Fact]
	public void BackKey_QuitsOnAndroidOnly() {
		Application.platform = RuntimePlatform.LinuxPlayer;
		Host.Launch();
		// A frame must run before the Escape key takes effect. It quits on Android only.
		Host.Run("key Escape");
		Host.Frame();
		Assert.False(Host.quit);
		Application.platform = RuntimePlatform.Android;
		Host.Run("key Escape");
		Host.Frame();
		Assert.True(Host.quit);
	}

	[Fact]
	public void RecordingReady_SetsTheFlag() {
		Host.Launch();
		// Calling the registered handler stores its argument as isUseEveryplay, whether true or
		// false.
		RecordingHandler()(true);
		Assert.True(ObscuredPrefs.GetBool("isUseEveryplay"));
		RecordingHandler()(false);
		Assert.False(ObscuredPrefs.GetBool("isUseEveryplay"));
	}
}
