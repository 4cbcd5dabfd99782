/*
 * Covers the SingleCard scene, where one card shows one model that the player can turn, drag and
 * zoom. InSingleCardScene enters the scene from the login screen and then reports the given card
 * as found, so each test starts with that card's model loaded under its target.
 * ScreenScale._Me.target is the model that touch input acts on. The tests read it only after a
 * wait, because it is assigned some time after the card is found.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SingleCardTests
{
	static Phone InSingleCardScene(string card)
	{
		var phone = new Phone();
		phone.Do("send GameLoginUI IntoSingleCardScene");
		phone.Do("wait 1.5");
		Assert.Equal("SingleCard", EngineHost.ActiveScene);
		phone.Do("found " + card);
		return phone;
	}

	[Fact]
	public void FoundCardLoadsItsModelAtTheOriginForScreenScaleAndLostCardSendsTheCameraHome()
	{
		using var phone = InSingleCardScene("single_tongzi");
		Transform target = GameObject.Find("single_tongzi").transform, model = target.FindChild("TongZiSingle");
		Assert.Equal(Vector3.zero, target.position);
		Assert.Equal(Vector3.zero, model.position);
		// The touch target is not yet assigned at 0.4 s and must be the model by 0.5 s.
		phone.Do("wait 0.4");
		Assert.Null(ScreenScale._Me.target);
		phone.Do("wait 0.1");
		Assert.Same(model, ScreenScale._Me.target);
		Assert.False(GameAttribute.GetMe().isLostTarget);

		phone.Do("send AndroidMessage SetCameraPosition");
		Transform camera = GameObject.Find("ARCamera").transform;
		Assert.Equal(new Vector3(0, 2, -10), camera.position);
		// Losing the card moves the AR camera from (0, 2, -10) to (0, 0.56, -13.6) with zero
		// rotation and sets isLostTarget.
		phone.Do("lost single_tongzi");
		Assert.Equal(new Vector3(0, 0.56f, -13.6f), camera.position);
		Assert.Equal(Vector3.zero, camera.rotation.eulerAngles);
		Assert.True(GameAttribute.GetMe().isLostTarget);
	}

	[Fact]
	public void OneFingerTurnsTheModelAndADragThatStartsOnItMovesItOnlyWhileTheCardIsLost()
	{
		using var phone = InSingleCardScene("single_sishidi");
		phone.Do("wait 0.6");
		Transform model = ScreenScale._Me.target;
		// While the card is tracked, a 200 px drag to the right turns the model to 234° about z
		// without moving it.
		phone.Do("drag 540 960 740 960");
		Assert.Equal(234f, model.localRotation.eulerAngles.z, 0.01f);
		Assert.Equal(Vector3.zero, model.position);

		phone.Do("lost single_sishidi");
		// Once the card is lost, a drag that starts on the model carries it to x 740 and y 992 on
		// screen. A drag that starts at 100,100, off the model, leaves it where it is.
		phone.Do("drag 540 960 740 1060");
		Vector3 finger = GameObject.Find("ARCamera").GetComponent<Camera>().WorldToScreenPoint(model.position);
		Assert.Equal(740f, finger.x, 0.5f);
		Assert.Equal(892f + 100f, finger.y, 0.5f);
		phone.Do("drag 100 100 300 300");
		Assert.Equal(740f, GameObject.Find("ARCamera").GetComponent<Camera>().WorldToScreenPoint(model.position).x, 0.5f);
	}

	[Theory]
	[InlineData(80, 1.5f)]
	[InlineData(-80, 0.5f)]
	public void TwoFingersZoomTheModelNoFurtherThanItsLimits(int steps, float limit)
	{
		using var phone = InSingleCardScene("single_dashixiong");
		phone.Do("wait 0.6");
		// Pinching 80 steps out or in must stop the scale at 1.5 or 0.5 in x and y.
		phone.Do("pinch " + steps);
		Assert.Equal(limit, ScreenScale._Me.target.localScale.x, 0.011f);
		Assert.Equal(limit, ScreenScale._Me.target.localScale.y, 0.011f);
	}

	[Theory]
	[InlineData("single_dashixiong", "DSXSingle", "state 1", "state 0 xingli")]
	[InlineData("single_ershixiong", "ESXSingle", "state 0 tingxiong", "state 0 guixia")]
	[InlineData("single_sanshidi", "SanSDSingle", "state 0 waitou", "state 0 songjian")]
	[InlineData("single_sishidi", "SiSDSingle", "state 1", "state 0 baoquanli")]
	[InlineData("single_tongzi", "TongZiSingle", "state 1 tz-4.2", "state 0 zuoyi tz-4.1")]
	[InlineData("single_xiaoshimei", "XSMSingle", "state 1", "state 0 xingli")]
	public void TapsOnTheModelAlternateItsTwoReactionsAndTapsBesideItDoNothing(string card, string model, string one, string two)
	{
		using var phone = InSingleCardScene(card);
		Animator animator = GameObject.Find(model).GetComponent<Animator>();
		AudioSource speak = GameManager._Me.getAudioManager().andio_Speak;
		var seen = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			int triggers = animator.Triggers.Count;
			// Speech is stopped before each tap, so isPlaying reflects only a clip started by that
			// tap.
			speak.Stop();
			phone.Do("tap 540 900");
			phone.Do("wait 0.1");
			seen.Add("state " + animator.GetInteger("state") + (animator.Triggers.Count > triggers ? " " + animator.Triggers[triggers] : "")
				+ (speak.isPlaying ? " " + speak.clip.name : ""));
		}
		Assert.Contains(one, seen);
		Assert.Contains(two, seen);
		Assert.Equal(seen[0], seen[2]);
		int before = animator.Triggers.Count, state = animator.GetInteger("state");
		phone.Do("tap 100 1800");
		phone.Do("wait 0.1");
		Assert.Equal((before, state), (animator.Triggers.Count, animator.GetInteger("state")));
	}
}
