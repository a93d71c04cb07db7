/*
 * Plays the candy-floss game through Play. The helpers chain into one candy: Pull brings a bottle
 * down, Tilt pours it, TakeStick fetches the stick and Spin wiggles it in the machine's top, after
 * which Sprinkle adds one star's sprinkle. Tests check the candy's scale and colour against
 * FairyFlossMgr, the counts of shown children under pools, and the sound and level lines in the
 * log. Stick() finds the single StickUse on each call and throws if there is not exactly one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Game2Tests
	{
		/// <summary>Pulls bottle b (1 Mutli, 2 Pink, 3 Red, 4 Green, 5 Blue) down once the rack is in; its cap opens.</summary>
		static void Pull(int b)
		{
			// Bottle b is newBottleItem b−1, so Pull(2) drags newBottleItem1, the Pink one, to
			// screen point (312, 100).
			Play.Do("wait 2.5", "drag newBottleItem" + (b - 1) + "/bottleItem 312 100", "wait 2.5");
		}

		/// <summary>
		/// Tilts the device left for 1.5 seconds, then levels it again.
		/// </summary>
		static void Tilt() { Play.Do("tilt -1 0", "wait 1.5", "tilt 0 0"); }

		/// <summary>The stick on the machine: its shape is random, and its object is named after its prefab.</summary>
		static StickUse Stick() { return Object.FindObjectsOfType<StickUse>().Single(); }

		static void TakeStick() { Play.Do("wait 8", "drag newStickItem1/stickItem 312 60", "wait 1"); }

		/// <summary>The stick held in the machine's top and wiggled until the candy is made.</summary>
		static void Spin()
		{
			Play.Do("touch " + Stick().name + " up");
			// Sixteen pairs of moves inside the top: one move grows the candy to about 0.05, and a
			// full Spin to about 1.5.
			for (int i = 0; i < 16; i++) Play.Do("drag " + Stick().name + " 500 400", "drag " + Stick().name + " 540 420");
			Play.Do("drop", "wait 2.5");
		}

		/// <summary>A candy of bottle b's sugar, made.</summary>
		static void Candy(int b)
		{
			Pull(b);
			Tilt();
			TakeStick();
			Spin();
		}

		/// <summary>Holds the first star, a sprinkle meets the candy, the star is let go.</summary>
		static void Sprinkle()
		{
			Play.Do("press lightItem0", "drag lightItem0 300 200", "wait 1", "touch snow candy", "wait 0.2", "drop");
		}

		/// <summary>
		/// Counts only the direct children that are active.
		/// </summary>
		static int Shown(string parent) { return Play.Find(parent).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf); }

		[Fact]
		public void PullingABottleDownAndTiltingPoursItsColour()
		{
			Play.Session("game2");
			Play.Do("wait 2.5");
			Assert.True(Play.Logged("sound play s204_pingzixialuo"));
			Assert.NotEmpty(Object.FindObjectsOfType<HandItem>());
			// newBottleItem3 is bottle 4, Green, which is why the cloud is compared with Green
			// once its alpha is set to 1.
			Play.Do("drag newBottleItem3/bottleItem 312 100", "wait 2.5");
			Assert.True(Play.Logged("sound play s204_shengzi") && Play.Logged("sound play s204_pinggai"));
			Assert.True(Play.Find("tipS0").activeSelf);
			Assert.False(Play.Logged("sound play s204_daotang"));
			Play.Do("tilt -1 0", "wait 1.5");
			Assert.True(Play.Logged("sound play s204_daotang"));
			Assert.False(Play.Find("tipS0").activeSelf);
			Color cloud = Play.Find("cloudS1").GetComponent<UISprite>().color;
			// The cloud is still fading in: its alpha is between 0.01 and 0.7.
			Assert.InRange(cloud.a, 0.01f, 0.7f);
			cloud.a = 1;
			Assert.Equal(FairyFlossMgr.Instance().GetBottleColorValue(BottleColor.Green), cloud);
			Assert.False(Play.Find("go_StickS").activeSelf);
			Play.Do("wait 7");
			Assert.True(Play.Logged("sound play s204_tanggui"));
			Assert.True(Play.Find("go_StickS").activeSelf);
			// Seven seconds on, the stick is shown and no bottle objects remain.
			Assert.Empty(Object.FindObjectsOfType<BottleUse>());
			Play.NoErrors();
		}

		[Fact]
		public void SugarPiecesShowOnlyWhileTheSugarPours()
		{
			Play.Session("game2");
			Pull(2);
			Assert.Equal(0, Shown("powderWind"));
			Tilt();
			Play.Do("wait 5");
			int shown = Shown("powderWind");
			Assert.InRange(shown, 1, 16);
			Assert.Contains(Engine.Lines, l => l.StartsWith("sound play s204_tangli"));
			Play.Do("wait 5");
			// Five seconds later the count of shown pieces is unchanged.
			Assert.Equal(shown, Shown("powderWind"));
			Play.NoErrors();
		}

		[Fact]
		public void HoldingTheStickInTheMachineGrowsTheCandyThenTheStarsCome()
		{
			Play.Session("game2");
			Pull(2);
			Tilt();
			TakeStick();
			Transform candy = Stick().candy.transform;
			Assert.Equal(0, candy.localScale.x);
			Assert.Equal(FairyFlossMgr.Instance().GetBottleColorValue(BottleColor.Pink), Stick().candy.color);
			// Moved outside the top, the stick does not grow the candy.
			Play.Do("drag " + Stick().name + " 500 400");
			Assert.Equal(0, candy.localScale.x);
			Play.Do("touch " + Stick().name + " up", "drag " + Stick().name + " 540 420");
			Assert.True(Play.Logged("sound play s204_zhendong1 (loop)"));
			Assert.InRange(candy.localScale.x, 0.04f, 0.06f);
			// Out of the top the hum stops and the candy no longer grows.
			Play.Do("part " + Stick().name + " up", "drag " + Stick().name + " 500 400");
			Assert.True(Play.Logged("sound stop s204_zhendong1"));
			Assert.InRange(candy.localScale.x, 0.04f, 0.06f);
			Play.Clear();
			Spin();
			Assert.True(Play.Logged("sound stop s204_zhendong1"));
			Assert.InRange(candy.localScale.x, 1.49f, 1.51f);
			Assert.True(FairyFlossMgr.Instance().makeOk);
			// Once the candy is made, every star's collider is on.
			Assert.True(Object.FindObjectsOfType<LightItem>().All(s => s.GetComponent<Collider2D>().enabled));
			// A star comes straight down from where it waited, toward its slot at y -450.
			Transform star = Play.Find("lightItem0").transform;
			Play.Do("wait 1");
			// A second on, the star keeps x −400 and its y lies between −449 and −301.
			Assert.Equal(-400, star.localPosition.x, 2);
			Assert.InRange(star.localPosition.y, -449, -301);
			Play.NoErrors();
		}

		[Fact]
		public void HoldingAStarSprinklesItsKindAndACaughtOneShowsNext()
		{
			Play.Session("game2");
			Candy(5);
			LightItem star = Play.Find("lightItem0").GetComponent<LightItem>();
			Play.Do("press lightItem0", "drag lightItem0 300 200");
			Assert.True(Play.Logged("sound play s204_sa (loop)"));
			Play.Do("wait 0.3");
			// Snow shows only after about a second of holding the star.
			Assert.Equal(0, Shown("go_SnowPool"));
			Play.Do("wait 0.7");
			Assert.NotEqual(0, Shown("go_SnowPool"));
			Assert.Contains(Play.Find("snow").GetComponent<UISprite>().spriteName, FairyFlossMgr.Instance().GetSnowNames(star.GetSnowType()));
			Assert.False(Play.Find("go_NextBtn").activeSelf);
			Play.Do("touch snow candy", "wait 0.2");
			// One sprinkle caught on the candy is enough to show the Next button.
			Assert.Equal(1, Stick().GetSnowCount());
			Assert.True(Play.Find("go_NextBtn").activeSelf);
			Play.Do("drop", "wait 0.1");
			Assert.True(Play.Logged("sound stop s204_sa"));
			int falling = Shown("go_SnowPool");
			Play.Do("wait 1");
			// A second after letting go, the pool's shown count is unchanged.
			Assert.Equal(falling, Shown("go_SnowPool"));
			Play.NoErrors();
		}

		[Fact]
		public void AShortStarTapLeavesNextPressedOnlyOnce()
		{
			Play.Session("game2");
			Candy(3);
			Sprinkle();
			// A short press and drop of the second star, then one click on Next, hides the button.
			Play.Do("wait 0.5", "press lightItem1", "drag lightItem1 400 200", "drop", "wait 1", "click go_NextBtn", "wait 0.5");
			Assert.False(Play.Find("go_NextBtn").activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void TheCandyHandedToTheAnimalEndsTheGameAndReplays()
		{
			Play.Session("floorChoose");
			Play.EnterFloor(1);
			Candy(3);
			Sprinkle();
			Play.Do("click go_NextBtn", "wait 1.5");
			Assert.StartsWith("s204_shou_", Play.Find("hand").GetComponent<UISprite>().spriteName);
			string stick = Stick().name;
			Play.Do("drag " + stick + " hand", "touch " + stick + " hand", "wait 3");
			string animal = MainGameMgr.Instance().playerType.ToString().ToLower();
			GameOverPlayerController end = Play.Find("pub_fab_" + animal + "(Clone)").GetComponent<GameOverPlayerController>();
			// The stick is reparented to the hand.
			Assert.Equal(Play.Find("hand").transform, Play.Find(stick).transform.parent);
			// Bottle 3 is Red, and the animal's second sprite shows the same candy sprite in that
			// colour.
			Assert.Equal(Stick().candy.spriteName, end.spriteS[1].spriteName);
			Assert.Equal(FairyFlossMgr.Instance().GetBottleColorValue(BottleColor.Red), end.spriteS[1].color);
			Assert.True(Play.Logged("sound play pub_speak_" + animal + "_cheer"));
			Assert.True(Play.Find("btnPanel").activeSelf);
			Play.Do("wait 4", "click go_Replay", "wait 1");
			// game2 is loaded twice: once on entry and once more by Replay.
			Assert.Equal(2, Play.Count("level load game2"));
			Play.NoErrors();
		}
	}
}
