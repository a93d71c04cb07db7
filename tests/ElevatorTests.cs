/*
 * Plays the title, loading and floor-choosing scenes through Play. Each test starts a session at a
 * scene and runs scripted steps: waits, and clicks, presses and releases of named objects. It then
 * checks object states, the loaded level's name, the car's and camera's positions, and log lines
 * such as sound plays and level loads. The Elevator property and the managers' Instance() calls
 * are read after the steps, so they see the scene as it stands then.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ElevatorTests
	{
		/// <summary>
		/// Found anew on every read, so after a level load it reaches the new scene's FloorChoose
		/// rather than a stale one.
		/// </summary>
		static FloorChoose Elevator { get { return Play.Find("FloorChoose").GetComponent<FloorChoose>(); } }

		[Fact]
		public void LoadingShowsTheLoadingViewOrTheRotatePromptThenTheNextLevel()
		{
			Play.Session("main");
			Play.Do("wait 1", "click go_PlayBtn", "wait 0.6");
			Assert.True(Play.Find("go_Loading").activeSelf);
			Assert.False(Play.Find("go_Portrait").activeSelf);
			Play.Do("wait 4");
			Assert.True(Play.Logged("level load floorChoose"));
			Play.Do("click floorS0", "wait 3");
			Assert.Equal("loading", Application.loadedLevelName);
			Assert.True(Play.Find("go_Portrait").activeSelf);
			Assert.False(Play.Find("go_Loading").activeSelf);
			Assert.True(Play.Logged("sound play pub_speak_donut_turnover"));
			UISprite prompt = Play.Find("go_Portrait").GetComponentInChildren<UISprite>();
			bool shown = prompt.enabled;
			Play.Do("wait 0.5");
			// The rotate prompt blinks: within half a second its sprite's enabled state has
			// flipped.
			Assert.NotEqual(shown, prompt.enabled);
			Play.Do("wait 3.5");
			Assert.Equal("game1", Application.loadedLevelName);
		}

		[Fact]
		public void HoldingAButtonRidesTheCarAndReleasingSettlesItOnAFloor()
		{
			Play.Session("floorChoose");
			Transform player = Play.Find("go_Player").transform;
			// Pressing down from the start leaves the car at y 0, so floor 0 is the lowest it
			// goes.
			Play.Do("press btnDown", "wait 0.5", "release", "wait 0.5");
			Assert.Equal(0f, player.localPosition.y);
			Play.Do("press btnUp", "wait 1.3");
			Assert.True(Play.Logged("sound play s202_liftup (loop)"));
			Assert.Equal(1, Play.Count("sound play s202_light"));
			// The car's floor is the one whose button takes hits: floorS1 is clickable, and
			// floorS0 no longer is.
			Assert.True(UICamera.IsHit(Play.Find("floorS1")));
			Assert.False(UICamera.IsHit(Play.Find("floorS0")));
			Play.Do("release", "wait 1");
			Assert.True(Play.Logged("sound stop s202_liftup"));
			Assert.True(Play.Logged("sound stop s202_liftdown"));
			// Released after the ride, the car settles on floor 1 at 720.
			Assert.Equal(720f, player.localPosition.y);
			Play.Do("press btnUp", "wait 8", "release", "wait 1");
			// Held for 8 seconds it reaches floor 6: 6 × 720 = 4320.
			Assert.Equal(6 * 720f, player.localPosition.y);
			// The expected camera x is 5040 + 850 − 720 − 2048 = 3122.
			Assert.Equal(7 * 720 + 850 - 720 - 2 * 1024, Elevator.mCamera.transform.localPosition.x);
			Play.NoErrors();
		}

		[Fact]
		public void TheCarGreetsSaysItsIdleLinesAndReplaysTheButtonHint()
		{
			Play.Session("floorChoose");
			Play.Do("wait 4.9");
			Assert.True(Play.Logged("anim floorDonut(Clone) trigger greet"));
			Assert.True(Play.Logged("sound play s202_speak_donut_greet"));
			TweenScale hint = Elevator.btnsTS;
			Assert.False(hint.enabled);
			Play.Do("wait 0.2");
			Assert.True(hint.enabled);
			Play.Clear();
			Play.Do("wait 8.4");
			// The assertion accepts either line as the idle line.
			Assert.True(Play.Logged("sound play s202_speak_donut_wait2") || Play.Logged("sound play s202_speak_donut_greet"));
		}

		[Fact]
		public void TheLitFreeFloorLoadsItsGameAndTheCarIsKeptForTheReturn()
		{
			Play.Session("floorChoose");
			// A click straight after releasing gives no floorclick sound; the same click a second
			// later does.
			Play.Do("press btnUp", "wait 1.3", "release", "click floorS1");
			Assert.False(Play.Logged("sound play floorclick"));
			Play.Do("wait 1", "click floorS1");
			Assert.True(Play.Logged("sound play floorclick"));
			Assert.True(Play.Logged("umeng Event gamecandy"));
			// Once a floor is chosen, btnUp stops taking hits, so the car can't be ridden away.
			Assert.False(UICamera.IsHit(Play.Find("btnUp")));
			Play.Do("wait 0.6");
			Assert.True(Play.Logged("anim floorDonut(Clone) trigger happy"));
			Assert.True(Play.Logged("sound play s202_speak_donut_happy"));
			Play.Do("wait 2");
			Assert.Equal("loading", Application.loadedLevelName);
			Assert.True(LoadingMgr.Instance().landScape);
			Assert.Equal(1, FloorChooseMgr.Instance().currentFloor);
			Assert.Equal(720, FloorChooseMgr.Instance().elevatorHeight);
			Play.Do("wait 4");
			Assert.Equal("game2", Application.loadedLevelName);
			// Called directly, as a return from the game would call it; the car then comes back on
			// floor 1.
			LoadingMgr.Instance().PlayReturnFloor();
			Play.Do("wait 5");
			Assert.Equal(720f, Play.Find("go_Player").transform.localPosition.y);
			Assert.True(UICamera.IsHit(Play.Find("floorS1")));
		}

		[Fact]
		public void TheMainPageButtonGoesBackToTheTitle()
		{
			Play.Session("floorChoose");
			Play.RideTo(1);
			Play.Do("click go_MainPageBtn", "wait 0.3");
			Assert.True(Play.Logged("sound play pub_botton"));
			// 0.3 seconds after the click the scene is still floorChoose; the title only loads
			// later.
			Assert.Equal("floorChoose", Application.loadedLevelName);
			Play.Do("wait 5");
			Assert.Equal("main", Application.loadedLevelName);
			Assert.Equal(0, FloorChooseMgr.Instance().currentFloor);
			Assert.False(Play.Logged("ios addMoviePlayer MainGame.OPOver (opening): playing"));
			Assert.True(Play.Logged("sound play s201_bg (loop)"));
			Play.NoErrors();
		}
	}
}
