/*
 * Plays the title scene as a player would: the first-launch opening, the play button, the parent
 * gate and the parents' area, and the back key. Each test starts through Play and checks log lines
 * and the active state of objects found by name. OpenGate is the shared route to the gate, opened
 * a second after the session starts.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleTests
	{
		static void OpenGate()
		{
			Play.Session("main");
			Play.Do("wait 1", "click go_ParentsBtn", "wait 0.5");
		}

		[Fact]
		public void OnAFirstLaunchTheOpeningPlaysAndItsEndBringsTheTitle()
		{
			// Start skips the PlayOP setup that Session adds, so the opening movie runs first.
			Play.Start("main");
			Play.Do("wait 0.3");
			Assert.True(Play.Logged("ios addMoviePlayer MainGame.OPOver (opening): playing"));
			Assert.False(Play.Logged("sound play s201_bg (loop)"));
			Assert.False(Play.Find("go_ParentsBtn").activeSelf);
			Play.Do("wait 1");
			Assert.True(Play.Logged("umeng PageEnd loading"));
			Assert.True(Play.Logged("sound play s201_bg (loop)"));
			Assert.True(Play.Logged("sound play s201_button1"));
			Assert.True(Play.Find("go_ParentsBtn").activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void PlayLoadsTheElevatorThroughLoadingAndASecondTapDoesNothing()
		{
			Play.Session("main");
			// The second tap finds the button's collider off, so the clickplay event is counted
			// once.
			Play.Do("wait 1.5", "click go_PlayBtn", "click go_PlayBtn");
			Assert.Equal(1, Play.Count("umeng Event clickplay"));
			Assert.True(Play.Logged("go_PlayBtn does not take the tap (its collider is off)"));
			Play.Do("wait 0.3");
			Assert.False(Play.Logged("level load loading"));
			Play.Do("wait 5");
			// loading is not loaded within 0.3 s of the tap, and it is loaded before floorChoose.
			Assert.True(Engine.Lines.IndexOf("level load loading") < Engine.Lines.IndexOf("level load floorChoose"));
			Play.NoErrors();
		}

		[Fact]
		public void TheGateClearsAWrongAnswerAfterASecondAndOpensTheParentsAreaOnTheRightProduct()
		{
			OpenGate();
			// Two nines fill both answer digits; a further digit is ignored while the wrong answer
			// shows, and the answer clears after a second.
			Play.Do("click 9", "click 9");
			Assert.True(Play.Find("answerS1").activeSelf);
			Play.Do("click 1");
			Assert.Equal("h54_num_0009", Play.Find("answerS1").GetComponent<UISprite>().spriteName);
			Play.Do("wait 1");
			Assert.False(Play.Find("answerS0").activeSelf);
			Play.SolveGate("gate");
			Assert.False(Play.Find("gate").activeSelf);
			Assert.True(Play.Find("center").activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void TheGatesCloseButtonHidesIt()
		{
			OpenGate();
			Play.Do("click gate/closeBtn");
			Assert.False(Play.Find("gate").activeSelf);
			Assert.False(Play.Find("center").activeSelf);
		}

		[Fact]
		public void TheParentsAreaSwapsItsTabsOpensTheStorePageAndCloses()
		{
			OpenGate();
			Play.SolveGate("gate");
			Play.Do("click tabBtnS1");
			// Each tab swaps the frame sprite: kuang2 for tab 1 and kuang1 for tab 0.
			Assert.Equal("kuang2", Play.Find("colorBak").GetComponent<UISprite>().spriteName);
			Assert.True(Play.Find("tabS1").activeSelf);
			Assert.False(Play.Find("tabS0").activeSelf);
			Play.Do("click tabBtnS0");
			Assert.Equal("kuang1", Play.Find("colorBak").GetComponent<UISprite>().spriteName);
			Play.Do("click go_OpenOther");
			Assert.True(Play.Logged("umeng Event clickloveme"));
			Assert.True(Play.Logged("open url https://apps.example/app/sample-app/id000000000"));
			Play.Do("click center/closeBtn");
			Assert.False(Play.Find("center").activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void TheBackKeyAsksTheJavaSideToExitOnceAndTheAppEnds()
		{
			Play.Session("main");
			Play.Do("wait 1");
			Input.SetKey(KeyCode.Escape, true);
			// Escape is held for ten frames, yet the exit request is logged once and the host
			// reports that the app quit.
			for (int i = 0; i < 10; i++) Engine.Step();
			Input.SetKey(KeyCode.Escape, false);
			Assert.Equal(1, Play.Count("java com.ixmero.shoppingmall.UnityPlayerNativeActivity.exitApp(1)"));
			Assert.True(Host.Player.Quit);
		}
	}
}
