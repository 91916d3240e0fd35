// The ban and version checks, against a config server on 127.0.0.1.
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CheckTests : SceneTest {
	[Fact]
	public void BanCheck_StoresBothLists_BansAListedId() {
		Host.Launch();
		// The id is generated first so that the ban list served below can name it.
		string id = (string)GameObject.Find("GameId").SendMessage("GetAndGenerateUserId");
		using (ConfigServer server = new ConfigServer()) {
			server.files["ban.txt"] = "someone\n" + id + "\n";
			server.files["nameban.txt"] = "badname";
			// Reloading the title scene while the server is up repeats the checks, and this time
			// they download both lists.
			Host.Load("TitleScene");
			Assert.Equal("someone\n" + id + "\n", ObscuredPrefs.GetString("ban_user"));
			Assert.Equal("badname", ObscuredPrefs.GetString("nameban_user"));
			Assert.True(ObscuredPrefs.GetBool("checked"));
		}
		Host.Run("press TitleManager.ToGameScene");
		Host.Run("press TitleManager.JoinFriendRoomWithWord");
		// Both actions are refused with a Ban alert, and neither one leaves the title scene.
		Assert.Equal(2, Regex.Matches(Output, "Alert: Ban").Count);
		Assert.Equal("TitleScene", Application.loadedLevelName);
	}

	[Fact]
	public void BanCheck_FreesAnUnlistedId_AFailedDownloadChangesNothing() {
		// The server is started before Launch, so the checks that run during the launch can reach
		// it.
		using (ConfigServer server = new ConfigServer()) {
			server.files["ban.txt"] = "someone";
			Host.Launch();
			Assert.True(ObscuredPrefs.GetBool("checked"));
			Assert.Equal(string.Empty, ObscuredPrefs.GetString("nameban_user"));
			Host.Run("press TitleManager.ToGameScene");
			Assert.Equal(Host.gameScene, Application.loadedLevelName);

			// The list is removed and the server is then closed, so the two loads fail with a
			// missing file and then a refused connection. Neither failure sets checked or replaces
			// the stored list.
			server.files.Remove("ban.txt");
			ObscuredPrefs.SetBool("checked", false);
			Host.Load("TitleScene");
		}
		Host.Load("TitleScene");
		Assert.False(ObscuredPrefs.GetBool("checked"));
		Assert.Equal("someone", ObscuredPrefs.GetString("ban_user"));
		Assert.Contains("Connection refused", Output);
	}

	[Fact]
	public void BanCheck_OutsideTitle_NoNameList_IdListAgainOnPlay2Of20() {
		using (ConfigServer server = new ConfigServer()) {
			server.files["ban.txt"] = "someone";
			Host.Load(Host.gameScene);
			// BanCheck is built by hand outside the title scene, and Start is sent directly,
			// because Host sends Start only during a Load.
			GameObject check = new GameObject("BanCheck");
			check.AddComponent<BanCheck>().gameId = new GameObject("GameId");
			check.GetComponent<BanCheck>().gameId.AddComponent<GameId>();
			check.SendMessage("Start");
			Assert.Equal(new[] { "ban.txt" }, server.asked);
			// A PlayCount of 22 is 2 past a multiple of 20, so this Start requests the id list
			// twice.
			ObscuredPrefs.SetInt("PlayCount", 22);
			check.SendMessage("Start");
			Assert.Equal(new[] { "ban.txt", "ban.txt", "ban.txt" }, server.asked);
		}
	}

	[Fact]
	public void VersionCheck_NewerVersion_AlertsOncePerLaunch_OkOpensTheStore() {
		Application.version = "1.0";
		using (ConfigServer server = new ConfigServer()) {
			server.files["DTB_AndroidVersion_Now.txt"] = "1.5\n";
			// The line given to Answer is the button that the alert chooses.
			Answer("OK\n");
			Host.Launch();
			Assert.Contains("Alert:  / Please update to the latest version. [OK] [Later]", Output);
			Assert.Contains("OpenURL: market://details?id=", Output);
			// Reloading within the same launch does not alert a second time.
			Host.Load("TitleScene");
			Assert.Single(Regex.Matches(Output, "Please update"));

			Answer("Later\n");
			// A new launch alerts again, and choosing Later opens no store.
			Host.Launch();
			Assert.Equal(2, Regex.Matches(Output, "Please update").Count);
			Assert.Single(Regex.Matches(Output, "OpenURL"));
		}
	}

	[Fact]
	public void VersionCheck_SameVersionOrEmptyReply_NoAlert() {
		Application.version = "1.0";
		using (ConfigServer server = new ConfigServer()) {
			server.files["DTB_AndroidVersion_Now.txt"] = "1.0";
			Host.Launch();
			server.files["DTB_AndroidVersion_Now.txt"] = string.Empty;
			Host.Launch();
			Assert.Equal(2, server.asked.FindAll(name => name.EndsWith("Version_Now.txt")).Count);
		}
		Assert.DoesNotContain("Alert", Output);
	}
}
