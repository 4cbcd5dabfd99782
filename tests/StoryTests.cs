/*
 * Plays through each card's story in the Main scene by finding the card and tapping the screen
 * centre step by step. After each step it checks model positions, animator states and triggers,
 * and the speech and background clips. Part finds the card root by the first path segment and the
 * rest of the path under it. State reads the state parameter of the first Animator at or below
 * that part. Final taps check that a finished story ignores further input.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
	/// <summary>
	/// Only the first slash splits the path, so FindChild receives a multi-level path such as
	/// tongzi/shanzi.
	/// </summary>
	static Transform Part(string path) => GameObject.Find(path.Split('/')[0]).transform.FindChild(path.Substring(path.IndexOf('/') + 1));
	static AudioManager Audio => GameManager._Me.getAudioManager();
	static int State(string path) => Part(path).GetComponentInChildren<Animator>().GetInteger("state");

	[Fact]
	public void TongziStopsTheFanThenTheBoySpeaksFromFourPlacesAndBows()
	{
		using var phone = CardSceneTests.InCardScene();
		phone.Do("found card_tongzi");
		phone.Do("wait 1");
		Transform fan = Part("card_tongzi/tongzi/shanzi"), boy = Part("card_tongzi/tongzi/boy");
		Assert.False(boy.FindChild("body").gameObject.activeSelf);
		// The first tap shows the boy's body at (-3.92, 0, 2.17) in state 2, with tz-1 and bz-2.
		// Later taps move him to (0, 0.19, 3.01) and then to (0, 0, -1.76) with tz-4.
		phone.Do("tap 540 960");
		phone.Do("wait 0.5");
		Vector3 stopped = fan.position;
		Assert.True(boy.FindChild("body").gameObject.activeSelf);
		Assert.Equal(new Vector3(-3.92f, 0, 2.17f), boy.position);
		Assert.Equal(("tz-1", "bz-2", 2), (Audio.andio_Speak.clip.name, Audio.andio_backMusic.clip.name, State("card_tongzi/tongzi/boy")));
		phone.Do("tap 540 960");
		Assert.Equal(new Vector3(0, 0.19f, 3.01f), boy.position);
		phone.Do("tap 540 960");
		phone.Do("tap 540 960");
		phone.Do("wait 2");
		Assert.Equal(new Vector3(0, 0, -1.76f), boy.position);
		Assert.Equal("tz-4", Audio.andio_Speak.clip.name);
		// After 20 s the boy is in state 0 speaking tz-5, turned 184.5° about y, and the fan is
		// still where the first tap stopped it.
		phone.Do("wait 20");
		Assert.Equal(("tz-5", 0), (Audio.andio_Speak.clip.name, State("card_tongzi/tongzi/boy")));
		Assert.Equal(184.5f, boy.localRotation.eulerAngles.y, 0.01f);
		Assert.Equal(stopped, fan.position);
		phone.Do("tap 540 960");
		phone.Do("wait 1");
		Assert.Equal(("tz-5", 0), (Audio.andio_Speak.clip.name, State("card_tongzi/tongzi/boy")));
	}

	[Fact]
	public void LirongMovesTheJuniorThroughFourSpotsThenIntroducesTheCeremony()
	{
		using var phone = CardSceneTests.InCardScene();
		phone.Do("found card_lirong");
		Transform sanshidi = Part("card_lirong/lirong/sanshidi");
		// Finding the card reaches spot 1, and taps reach spots 2 to 4, each matching the lirong
		// animator state. The next tap starts lr-5 with bz-4, and the state stays 4 through 14 s
		// and becomes 5 a second later.
		for (int spot = 1; spot <= 4; spot++)
		{
			if (spot > 1) phone.Do("tap 540 960");
			phone.Do("wait 0.1");
			Assert.Equal(Part("card_lirong/lirong/movePos" + spot).position, sanshidi.position);
			Assert.Equal(spot, State("card_lirong/lirong"));
		}
		phone.Do("tap 540 960");
		Assert.Equal(("lr-5", "bz-4"), (Audio.andio_Speak.clip.name, Audio.andio_backMusic.clip.name));
		phone.Do("wait 14");
		Assert.Equal(4, State("card_lirong/lirong"));
		phone.Do("wait 1");
		Assert.Equal(5, State("card_lirong/lirong"));
		phone.Do("tap 540 960");
		phone.Do("wait 1");
		Assert.Equal(5, State("card_lirong/lirong"));
	}

	[Fact]
	public void ZuorongIntroductionThenTheSeniorJumpsToANewSpotOnEachTap()
	{
		using var phone = CardSceneTests.InCardScene();
		phone.Do("found card_zuorong");
		Transform ershixiong = Part("card_zuorong/zuorong/ershixiong");
		// ershixiong starts at movePos5 with zr-1 playing, reaches state 2 at 6.1 s and state 1 at
		// 17.6 s.
		Assert.Equal(Part("card_zuorong/zuorong/movePos5").position, ershixiong.position);
		Assert.Equal("zr-1", Audio.andio_Speak.clip.name);
		phone.Do("wait 6.1");
		Assert.Equal(2, State("card_zuorong/zuorong"));
		phone.Do("wait 11.5");
		Assert.Equal(1, State("card_zuorong/zuorong"));
		var spots = Enumerable.Range(1, 4).Select(i => Part("card_zuorong/zuorong/movePos" + i).position).ToList();
		Vector3 last = ershixiong.position;
		// Each of three taps moves him to a different spot among movePos1 to movePos4 and sets the
		// state to the tap count. Further taps leave him in place.
		for (int step = 1; step <= 3; step++)
		{
			phone.Do("tap 540 960");
			phone.Do("wait 0.1");
			Assert.Contains(ershixiong.position, spots);
			Assert.NotEqual(last, ershixiong.position);
			Assert.Equal(step, State("card_zuorong/zuorong"));
			last = ershixiong.position;
		}
		phone.Do("tap 540 960");
		phone.Do("tap 540 960");
		phone.Do("wait 0.1");
		Assert.Equal(last, ershixiong.position);
	}

	[Fact]
	public void XingliSeniorsComeInGreetTheJuniorInTurnAndLeaveThenTheGroupBows()
	{
		using var phone = CardSceneTests.InCardScene();
		phone.Do("found card_xingli");
		phone.Do("wait 1");
		Animator junior = Part("card_xingli/xingli/sishidi").GetComponentInChildren<Animator>();
		// For each senior in turn, a tap shows its model and sets the static isComeToSishidi. A
		// second tap 3 s later sends it off, and 22 s after that it is inactive, the flag is
		// cleared and at least one trigger has fired.
		foreach (string senior in new[] { "xiaoshimei", "dashixiong", "sanshidi" })
		{
			Transform s = Part("card_xingli/xingli/" + senior);
			phone.Do("tap 540 960");
			Assert.True(s.FindChild(senior + "_model").gameObject.activeSelf);
			Assert.True(XingliJinChangCharactorController.isComeToSishidi);
			phone.Do("wait 3");
			phone.Do("tap 540 960");
			phone.Do("wait 22");
			Assert.False(s.gameObject.activeSelf);
			Assert.False(XingliJinChangCharactorController.isComeToSishidi);
			Assert.NotEmpty(s.GetComponentsInChildren<Animator>(true).Single().Triggers);
		}
		Assert.Equal(new[] { "xiaoxingli", "xiaoxingli", "daxingli" }, junior.Triggers);
		// The final tap adds baoquanli, xiaoxingli and daxingli, plays tz-8xl and brings the
		// junior within 0.3 of (100, 0, 0). bz-6 follows 10 s later.
		phone.Do("tap 540 960");
		phone.Do("wait 14");
		Assert.Equal("tz-8xl", Audio.andio_Speak.clip.name);
		Assert.Equal(new[] { "xiaoxingli", "xiaoxingli", "daxingli", "baoquanli", "xiaoxingli", "daxingli" }, junior.Triggers);
		Assert.True(Vector3.Distance(junior.transform.position, new Vector3(100, 0, 0)) < 0.3f);
		phone.Do("wait 10");
		Assert.Equal("bz-6", Audio.andio_backMusic.clip.name);
		// Seniors reactivated after the story must stay active when ComeTosishidi is sent to them.
		foreach (string senior in new[] { "xiaoshimei", "dashixiong", "sanshidi" })
		{
			Part("card_xingli/xingli/" + senior).gameObject.SetActive(true);
			phone.Do("send " + senior + " ComeTosishidi");
			Assert.True(Part("card_xingli/xingli/" + senior).gameObject.activeSelf);
		}
	}

	[Fact]
	public void JinmenliGirlKnocksTheDoorOpensAndTheElderCarriesHerOff()
	{
		using var phone = CardSceneTests.InCardScene();
		phone.Do("found card_jinmenli");
		// A tap in the first 4 s starts no knocking. The next tap moves the girl to movePos1,
		// loops yx-qm, plays jml-1 with the xsm animator in state 2, and leads to jml-2 3 s later.
		phone.Do("tap 540 960");
		Assert.False(Audio.andio_qiaomen.isPlaying);
		phone.Do("wait 4");
		phone.Do("tap 540 960");
		phone.Do("wait 0.3");
		Transform girl = Part("card_jinmenli/jinmenli_xsm/xiaoshimei"), elder = Part("card_jinmenli/jinmenli_dsx/dashixiong");
		Assert.Equal(Part("card_jinmenli/jinmenli_xsm/movePos1").position, girl.position);
		Assert.Equal(("yx-qm", true, "jml-1", 2), (Audio.andio_qiaomen.clip.name, Audio.andio_qiaomen.isPlaying, Audio.andio_Speak.clip.name, State("card_jinmenli/jinmenli_xsm")));
		phone.Do("wait 3");
		Assert.Equal("jml-2", Audio.andio_Speak.clip.name);

		// This tap stops the knocking and plays jml-4 in state 3. By 1.7 s the door is hidden and
		// jml-5 plays with the dsx animator in state 1.
		phone.Do("tap 540 960");
		phone.Do("wait 0.1");
		Transform door = Part("card_jinmenli/Scene_jinmenli/door");
		Assert.False(Audio.andio_qiaomen.isPlaying);
		Assert.Equal(("jml-4", 3), (Audio.andio_Speak.clip.name, State("card_jinmenli/jinmenli_xsm")));
		phone.Do("wait 1.6");
		Assert.False(door.gameObject.activeSelf);
		Assert.Equal(("jml-5", 1), (Audio.andio_Speak.clip.name, State("card_jinmenli/jinmenli_dsx")));
		// The girl stays under the card root after this tap, and jml-3 plays by 9.5 s.
		phone.Do("tap 540 960");
		Assert.Same(girl.parent.parent, GameObject.Find("card_jinmenli").transform);
		phone.Do("wait 9.5");
		Assert.Equal("jml-3", Audio.andio_Speak.clip.name);

		// The next tap reparents the girl under the elder in state 4, and 3 s later both renderers
		// are off. The last tap sets the dsx animator to state 2.
		phone.Do("tap 540 960");
		phone.Do("wait 2");
		Assert.Same(elder, girl.parent);
		Assert.Equal(4, girl.GetComponent<Animator>().GetInteger("state"));
		phone.Do("wait 3");
		Assert.False(elder.GetComponent<Renderer>().enabled);
		Assert.False(girl.GetComponent<Renderer>().enabled);
		phone.Do("tap 540 960");
		phone.Do("wait 1");
		Assert.Equal(2, State("card_jinmenli/jinmenli_dsx"));
	}
}
