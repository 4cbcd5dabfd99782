/*
 * Drives the Main card scene through host commands: send calls a named method on a scene object,
 * found and lost report an image target as tracked or dropped, tap and swipe simulate touches, and
 * wait advances time. InCardScene is shared with the other test classes. It presses the start
 * button on the login scene and waits 1.5 s so the load completes, then returns the Phone for the
 * caller to dispose. The tests then check scene objects by name, the AudioManager sources,
 * PlayerData and the recorded AndroidJavaObject.Calls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class CardSceneTests
{
	internal static Phone InCardScene()
	{
		var phone = new Phone();
		phone.Do("send GameLoginUI StartGameButton");
		phone.Do("wait 1.5");
		Assert.Equal("Main", EngineHost.ActiveScene);
		return phone;
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so this reports whether a panel is visible.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;

	[Fact]
	public void FoundCardLoadsItsModelsMusicAndFirstStepAndLostCardStopsSpeech()
	{
		using var phone = InCardScene();
		// After found, the lirong model must be active with sanshidi at movePos1 in state 1, and
		// bz-3 playing as background music.
		phone.Do("found card_lirong");
		phone.Do("wait 0.1");
		Transform lirong = GameObject.Find("card_lirong").transform.FindChild("lirong");
		Transform sanshidi = lirong.FindChild("sanshidi");
		Assert.True(lirong.gameObject.activeSelf);
		Assert.Equal(lirong.FindChild("movePos1").position, sanshidi.position);
		Assert.Equal(1, sanshidi.GetComponent<Animator>().GetInteger("state"));
		AudioManager audio = GameManager._Me.getAudioManager();
		Assert.Equal("bz-3", audio.andio_backMusic.clip.name);
		Assert.True(audio.andio_backMusic.isPlaying && GameManager._Me.isFindLirong);

		audio.PlaySpeak("lr-2", false);
		// Losing the card clears isFindLirong, stops speech and hides renderers. Finding it again
		// re-enables them on the same instance instead of loading a second copy.
		phone.Do("lost card_lirong");
		Assert.False(GameManager._Me.isFindLirong);
		Assert.False(audio.andio_Speak.isPlaying);
		Assert.False(sanshidi.GetComponent<Renderer>().enabled);

		phone.Do("found card_lirong");
		Assert.True(GameManager._Me.isFindLirong);
		Assert.True(sanshidi.GetComponent<Renderer>().enabled);
		Assert.Same(lirong, GameObject.Find("card_lirong").transform.FindChild("lirong"));

		// Finding another card destroys the previous card's model and records the new target name
		// in ItemMemory.
		phone.Do("found card_tongzi");
		Assert.False(lirong.gameObject);
		Assert.NotNull(GameObject.Find("card_tongzi").transform.FindChild("tongzi"));
		Assert.Equal("card_tongzi", ItemMemory.GetMe().imageTargetName);
	}

	[Fact]
	public void CardSceneButtonsPhotographSwitchCameraSaveTheReminderAndLeave()
	{
		using var phone = InCardScene();
		phone.Do("send GameUIManager TakePhotoButtonClick");
		phone.Do("wait 0.1");
		// Exactly one png file must appear in the data folder, its first two bytes must be FF D8
		// (the JPEG start marker), and its path is passed to TakePhoto.
		string photo = Directory.GetFiles(phone.Data, "*.png").Single();
		Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(photo).Take(2));
		Assert.Contains("TakePhoto(" + photo + ")", AndroidJavaObject.Calls);
		phone.Do("send GameUIManager OpenPhotoButtonClick");
		Assert.Contains("OpenPhoto(open)", AndroidJavaObject.Calls);

		phone.Do("send GameUIManager ChangeCameraButtonClick");
		Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
		phone.Do("send GameUIManager ChangeCameraButtonClick");
		Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.GetCameraDirection());

		// Ten seconds of waiting must add exactly one focus-mode call.
		int focus = CameraDevice.Instance.FocusModeCalls;
		phone.Do("wait 10");
		Assert.Equal(focus + 1, CameraDevice.Instance.FocusModeCalls);

		// OpenShiBao must write shibaoOpen 1 to PlayerData.xml at once, not only on exit.
		phone.Do("send GameUIManager OpenShiBao");
		Assert.Equal("open", GameUIManager._Me.shibaoSprite.spriteName);
		Assert.Contains("<shibaoOpen>1</shibaoOpen>", File.ReadAllText(Path.Combine(phone.Data, "PlayerData.xml")));

		phone.Do("send GameUIManager ClickExperienceUrl");
		Assert.Equal(new[] { PlayerData.GetMe().gameVersionData.ExperienceURL }, Application.OpenedURLs);
		phone.Do("send GameUIManager BackToHomePage");
		phone.Do("wait 1.5");
		Assert.Equal("GameLogin", EngineHost.ActiveScene);

		using var next = InCardScene();
		next.Do("send GameUIManager ReturnBackButtonClick");
		Assert.True(EngineHost.QuitRequested);
		// The file is deleted first, so its reappearance proves that ExitGame saves PlayerData.
		File.Delete(Path.Combine(next.Data, "PlayerData.xml"));
		next.Do("send GameUIManager ExitGame");
		Assert.True(File.Exists(Path.Combine(next.Data, "PlayerData.xml")));
	}

	[Fact]
	public void IntroPanelShowsWhenThePlayerDataAsksAndATouchHidesIt()
	{
		string data;
		// The first Phone creates the data folder and PlayerData.xml. The file is then edited so
		// that the second start, reusing the same folder, reads the intro flag as 1.
		using (var phone = new Phone())
		{
			data = phone.Data;
		}
		string file = Path.Combine(data, "PlayerData.xml");
		File.WriteAllText(file, File.ReadAllText(file).Replace("<isNeedInerduceButton>0", "<isNeedInerduceButton>1"));
		using (var phone = new Phone(data))
		{
			phone.Do("send GameLoginUI StartGameButton");
			phone.Do("wait 1.5");
			Assert.True(Shown("InterducePanel"));
			phone.Do("tap 100 100");
			Assert.False(Shown("InterducePanel"));
		}
	}

	[Theory]
	[InlineData(false, 2, true)]
	[InlineData(true, 1, false)]
	public void ReminderPanelTurnsOnAndOffOnItsTimer(bool shown, int minutesAgo, bool showsAfter)
	{
		using var phone = InCardScene();
		GameUIManager._Me.ShowShiBaoPanel(shown);
		PlayerData.GetMe().shibaoOpen = true;
		PlayerData.GetMe().timeStep = shown;
		// The extra second puts the elapsed time just past the whole minute.
		string past = DateTime.Now.AddMinutes(-minutesAgo).AddSeconds(-1).ToString();
		PlayerData.GetMe().LastTime = past;
		PlayerData.GetMe().tempTime = past;
		phone.Do("wait 0.1");
		Assert.Equal(showsAfter, Shown("ShiBaoPanel"));
		Assert.Equal(showsAfter, PlayerData.GetMe().timeStep);
	}

	[Fact]
	public void HelpPagesTurnBySwipesAndTapsToggleTheReminderAndClose()
	{
		using var phone = InCardScene();
		phone.Do("send GameUIManager ShowHelpPanel");
		phone.Do("wait 0.1");
		Assert.True(Shown("Help_1"));
		Assert.False(Shown("Help_2"));
		// A swipe from 900 to 300 goes to the next page and one from 300 to 900 to the previous;
		// an extra swipe on the last page keeps Help_3.
		phone.Do("swipe 900 900 300 900");
		Assert.True(Shown("Help_2"));
		phone.Do("swipe 900 900 300 900");
		phone.Do("swipe 900 900 300 900");
		Assert.True(Shown("Help_3"));
		phone.Do("swipe 300 900 900 900");
		Assert.True(Shown("Help_2"));
		phone.Do("swipe 900 900 300 900");
		// On the last page, a tap at 540,600 turns the reminder on, and a tap at 980,1820 closes
		// the help panel.
		phone.Do("tap 540 600");
		Assert.True(PlayerData.GetMe().shibaoOpen);
		Assert.Equal("open", GameUIManager._Me.shibaoSprite.spriteName);
		Assert.True(Shown("Help_3"));
		phone.Do("tap 980 1820");
		Assert.False(Shown("HelpPanel"));
	}

	[Fact]
	public void ProjectionEntriesBelowOneMillionthBecomeZeroWhenTheCameraRestarts()
	{
		using var phone = InCardScene();
		Camera camera = GameObject.Find("ARCamera").GetComponent<Camera>();
		phone.Do("send GameUIManager ChangeCameraButtonClick");
		Matrix4x4 p = camera.projectionMatrix;
		// After a camera restart, every projection entry must be exactly 0 or at least 1e-6 in
		// magnitude. Matrix4x4's single index is column-major, so p[0] is m00, which must be 0,
		// and p[1] is m10, which must not be.
		Assert.All(Enumerable.Range(0, 16), i => Assert.True(p[i] == 0 || Math.Abs(p[i]) >= 1e-6));
		Assert.NotEqual(0, p[1]);
		Assert.Equal(0, p[0]);
	}
}
