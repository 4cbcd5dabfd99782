/*
 * Covers the login scene and the saved PlayerData.xml. One Phone run writes the file, and a second
 * Phone built on the same data folder reads it back; edits made to the file between runs act as
 * saved settings. LoginScreenTests sends button methods to GameLoginUI and checks which panels are
 * visible, what the server reply put into PlayerData.gameVersionData, and which calls reached the
 * Java side. The local server is steered through UpdateServer.Version and UpdateServer.ErrorCode,
 * which Phone sets to 1.0.1 and 3 before each start.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void FirstStartWritesPlayerDataAndTheNextStartReadsItBack()
	{
		string data;
		using (var phone = new Phone())
		{
			data = phone.Data;
			// Startup logs the counts read from its data: 11 image target sources and 5 task
			// nodes.
			Assert.Contains("ImageTargetSource_list.Count=11", EngineHost.Log);
			Assert.Contains("gameTaskNode_list.Count=5", EngineHost.Log);
			// DeviceID is still null during the first run, yet the file written by SavePlayerData
			// holds the device identifier.
			Assert.Null(PlayerData.GetMe().DeviceID);
			// The URL contains &, < and >, so the round trip shows the saved XML escapes them and
			// the reader restores them.
			PlayerData.GetMe().gameVersionData.ExperienceURL = "http://127.0.0.1/x?a=1&b=<2>";
			PlayerData.GetMe().SavePlayerData();
		}
		string file = Path.Combine(data, "PlayerData.xml");
		Assert.Contains("<DeviceID>" + SystemInfo.deviceUniqueIdentifier + "</DeviceID>", File.ReadAllText(file));
		File.WriteAllText(file, File.ReadAllText(file).Replace("<shibaoOpen>0", "<shibaoOpen>1"));

		using (new Phone(data))
		{
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, PlayerData.GetMe().DeviceID);
			Assert.True(PlayerData.GetMe().shibaoOpen);
			Assert.Equal("http://127.0.0.1/x?a=1&b=<2>", PlayerData.GetMe().gameVersionData.ExperienceURL);
		}
	}
}

public class LoginScreenTests
{
	static bool Shown(string name) => GameObject.Find(name) != null;

	[Theory]
	[InlineData("1.0.0", true)]
	[InlineData("1.0.1", false)]
	public void VersionCheckKeepsTheServerSettingsAndAsksForAnUpdateOnANewVersion(string appVersion, bool update)
	{
		// App version 1.0.0 is behind the server's 1.0.1, so DownLoadAPK must be called with 1.0.1
		// and the apk address. At 1.0.1 it must not be called.
		using var phone = new Phone(appVersion: appVersion);
		phone.Do("send GameLoginUI LinkServer");
		GameServerData server = PlayerData.GetMe().gameVersionData;
		// Both addresses from the server reply are built on the port Phone chose, so each test run
		// has its own server.
		Assert.Equal(UpdateServer.BaseUrl(phone.Port) + "index.php", server.validateUrl);
		Assert.Equal(UpdateServer.BaseUrl(phone.Port) + "experience.html", server.ExperienceURL);
		Assert.True(server.isScan);
		Assert.Equal(update, AndroidJavaObject.Calls.Contains("DownLoadAPK(1.0.1, " + UpdateServer.BaseUrl(phone.Port) + "com.fenlavo.bradenex.apk)"));
	}

	[Fact]
	public void NetworkCheckShowsTheScanPanelFirstAndLoadsMainOnceTheDeviceIsSaved()
	{
		string data;
		// With fresh data, CheckNetWork must show ScanPanel. A second start on the same folder
		// must skip ScanPanel, show LoadingPanel and reach Main within 1.5 s.
		using (var phone = new Phone())
		{
			data = phone.Data;
			phone.Do("send GameLoginUI CheckNetWork");
			phone.Do("wait 0.1");
			Assert.True(Shown("ScanPanel"));
		}
		using (var phone = new Phone(data))
		{
			phone.Do("send GameLoginUI CheckNetWork");
			Assert.True(Shown("LoadingPanel"));
			Assert.False(Shown("ScanPanel"));
			phone.Do("wait 1.5");
			Assert.Equal("Main", EngineHost.ActiveScene);
		}
	}

	[Theory]
	[InlineData("1", true, "非法操作！")]
	[InlineData("2", true, "已达激活上限！")]
	[InlineData("3", true, "二维码无效！")]
	[InlineData("7", true, "服务器繁忙！")]
	[InlineData(null, true, "未知错误！")]
	[InlineData("3", false, "网络链接失败！")]
	public void ScannedCodeIsRefusedWithTheTextOfItsErrorOrOfTheNetwork(string code, bool serverUp, string text)
	{
		using var phone = new Phone(server: serverUp);
		UpdateServer.ErrorCode = code;
		phone.Do("send GameLoginUI CheckNetWork");
		phone.Do("send GameLoginUI ScanQRCode");
		// ScanQRCode must launch the scanner once. SetQRCode then delivers 4711 as the scanned
		// code.
		Assert.Equal(1, EasyCodeScanner.Launches);
		phone.Do("send GameLoginUI SetQRCode 4711");
		phone.Do("wait 0.1");
		Assert.True(Shown("FailPanel"));
		Assert.False(Shown("SuccessPanel"));
		Assert.Equal(text, phone.Find<UILabel>("ErrorLabel").text);
		Assert.Null(PlayerData.GetMe().DeviceID);
	}

	[Fact]
	public void PanelButtonsSwitchPanelsOpenTheExperienceAddressAndQuit()
	{
		using var phone = new Phone();
		phone.Do("send GameLoginUI LinkServer");
		phone.Do("send GameLoginUI HelpButton");
		Assert.True(Shown("HelpPanel"));
		phone.Do("send GameLoginUI HelpBackButton");
		Assert.False(Shown("HelpPanel"));
		Assert.True(Shown("HomePage"));
		phone.Do("send GameLoginUI LoadExperiencePanel");
		Assert.Equal(PlayerData.GetMe().gameVersionData.ExperienceURL, phone.Find<UILabel>("ExperienceLabel").text);
		phone.Do("send GameLoginUI ClickExperienceUrl");
		Assert.Equal(new[] { PlayerData.GetMe().gameVersionData.ExperienceURL }, Application.OpenedURLs);
		phone.Do("send GameLoginUI CloseExperience");
		Assert.False(Shown("ExperPanel"));
		Assert.True(Shown("ScanPanel"));
		// SetQRCode followed by CancelQRCode ends on FailPanel, and its close button returns to
		// ScanPanel.
		phone.Do("send GameLoginUI SetQRCode 1");
		phone.Do("send GameLoginUI CancelQRCode");
		Assert.True(Shown("FailPanel"));
		phone.Do("send GameLoginUI FailPanelCloseButton");
		Assert.True(Shown("ScanPanel"));
		File.Delete(Path.Combine(phone.Data, "PlayerData.xml"));
		// ExitGame must write PlayerData.xml again after the deletion above and then request
		// quitting.
		phone.Do("send GameLoginUI ExitGame");
		Assert.True(File.Exists(Path.Combine(phone.Data, "PlayerData.xml")));
		Assert.True(EngineHost.QuitRequested);
		// A second Phone resets QuitRequested, so StopAPP is tested on its own.
		using var next = new Phone();
		next.Do("send GameLoginUI StopAPP");
		Assert.True(EngineHost.QuitRequested);
	}

	[Theory]
	[InlineData("StartGameButton", "Main")]
	[InlineData("LoadExperience", "Experience")]
	[InlineData("IntoSingleCardScene", "SingleCard")]
	[InlineData("IntoSceneCardScene", "SceneCard")]
	public void SceneButtonsLoadTheirSceneBehindTheLoadingPanel(string button, string scene)
	{
		using var phone = new Phone();
		// Each button must show LoadingPanel at once and reach its scene within 1.5 s.
		phone.Do("send GameLoginUI " + button);
		Assert.True(Shown("LoadingPanel"));
		phone.Do("wait 1.5");
		Assert.Equal(scene, EngineHost.ActiveScene);
	}

	[Fact]
	public void GameManagerLoadsASceneThroughTheLoadingSceneWithTheSpinnerTurning()
	{
		using var phone = new Phone();
		phone.Do("send GameManager LoadScene SingleCard");
		// LoadScene goes through the Loading scene. The spinner reads 40° about z half a second
		// later, and SingleCard is active by 1.2 s.
		phone.Do("wait 0.1");
		Assert.Equal("Loading", EngineHost.ActiveScene);
		Transform spinner = GameObject.Find("LoadingSprite").transform;
		phone.Do("wait 0.5");
		Assert.Equal(40f, spinner.localRotation.eulerAngles.z, 0.01f);
		phone.Do("wait 0.6");
		Assert.Equal("SingleCard", EngineHost.ActiveScene);
	}
}
