/*
 * Plays the supermarket game through Play and checks it by its objects and log lines. Open starts
 * the game1 scene straight away with a chosen animal. Put drags a shelf item by name onto the
 * trolley, or another target, and drops it there. Matching finds a shelf item of a request's type.
 * Shop is looked up anew on each read, so it reaches the current Container; its requests array is
 * changed in place as slots fill, which is why tests clone it first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Game1Tests
	{
		static Container Shop { get { return Play.Find("Container").GetComponent<Container>(); } }

		/// <summary>The supermarket with the given animal, straight from a session.</summary>
		static void Open(PlayerType animal)
		{
			// The setup runs PlayOP and sets playerType, so the session begins in the supermarket
			// with that animal; the short wait lets its first frames run.
			Play.Start("game1", setup: () => { MainGameMgr.Instance().PlayOP(); MainGameMgr.Instance().playerType = animal; });
			Play.Do("wait 0.05");
		}

		static void Put(int item, string onto = "gobj_trolleyBox")
		{
			Play.Do("drag item" + item + " " + onto, "drop " + onto, "wait 0.5");
		}

		/// <summary>A shelf item of the request's type (another one of the kind where the shelf has two).</summary>
		static int Matching(int request)
		{
			Container c = Shop;
			int type = c.list_Items[request].in_type;
			// Scans shelf indices 0 to 59 and keeps the last of the request's type. For example, a
			// type held at indices 12 and 40 gives 40, whichever of the two was requested, and a
			// type held once gives the request's own index.
			return Enumerable.Range(0, 60).Where(i => c.list_Items[i].in_type == type).Last();
		}

		[Fact]
		public void TheOpeningGreetsSetsTheShoesAndFillsTheBoardBeforeThePlayerMayAct()
		{
			Open(PlayerType.Cat);
			Assert.True(Play.Logged("umeng PageBegin supermarket") && Play.Logged("umeng StartLevel supermarket"));
			Assert.True(Play.Logged("sound play s203_begin") && Play.Logged("sound play s203_bgmusic (loop)"));
			Assert.True(Play.Logged("sound play s203_speak_cat_greet"));
			Assert.True(Play.Find("gobj_cat").activeSelf);
			Assert.False(Play.Find("gobj_donut").activeSelf);
			// Shelf items 9 to 12 are the shoes: four different types, each from the listed set.
			int[] shoes = Enumerable.Range(9, 4).Select(i => Shop.list_Items[i].in_type).ToArray();
			Assert.Equal(4, shoes.Distinct().Count());
			Assert.All(shoes, t => Assert.Contains(t, new[] { 7, 8, 9, 10, 11, 39 }));

			// An item put in before the board has filled gives no pick sound, so the player can't
			// act yet.
			Put(Shop.inAr_requests[0]);
			Assert.False(Play.Logged("sound play s203_pubpick"));
			Play.Do("wait 1.9");
			// Pops are counted from the start: one by about 1.9 seconds, six by 4.4, and the
			// seventh by 5.4, when the arrows appear.
			Assert.Equal(1, Play.Count("sound play s203_pop"));
			Play.Do("wait 2.5");
			Assert.Equal(6, Play.Count("sound play s203_pop"));
			Assert.False(Play.Find("leftBtn").activeSelf);
			Play.Do("wait 1");
			Assert.Equal(7, Play.Count("sound play s203_pop"));
			Assert.True(Play.Find("leftBtn").activeSelf && Play.Find("rightBtn").activeSelf);
			int[] requests = Shop.inAr_requests;
			// The six requests are all of different types, and each board entry shows its shelf
			// item's sprite.
			Assert.Equal(6, requests.Select(r => Shop.list_Items[r].in_type).Distinct().Count());
			for (int i = 0; i < 6; i++)
				Assert.Equal(Shop.list_Items[requests[i]].GetComponent<UISprite>().spriteName,
					Play.Find("item_" + requests[i] + "_request").GetComponent<UISprite>().spriteName);
			Assert.False(Play.Find("item_" + requests[0] + "_request").GetComponent<Animator>().enabled);
			Play.NoErrors();
		}

		[Fact]
		public void TheArrowsWalkTheShelvesWithinTheirLimitsAndStopHalfASecondAfterRelease()
		{
			Open(PlayerType.Cat);
			// This wait puts the game past the opening, once the board is full.
			Play.Do("wait 6.5");
			Transform shelves = Play.Find("Container").transform, back = Play.Find("gobj_BG").transform;
			TweenRotation rock = Play.Find("gobj_trolleyBox").GetComponent<TweenRotation>();
			AudioSource rightWalk = Play.Find("rightBtn").GetComponent<AudioSource>();
			Assert.True(Play.Find("rightBtn").GetComponent<TweenScale>().enabled);

			Play.Do("press rightBtn", "wait 1.2");
			Assert.True(Play.Logged("anim gobj_cat play s203_act_cat_walk"));
			Assert.True(rock.enabled && rightWalk.isPlaying && rightWalk.loop);
			// The background moves with the shelves, keeping the same x.
			Assert.True(shelves.position.x < -3f && back.position.x == shelves.position.x);
			Play.Do("wait 1");
			// The shelves stop at the right limit of −4.3, within 0.05. The walk sound and the
			// trolley's rocking stop there, and the hint moves from the right arrow to the left.
			Assert.InRange(shelves.position.x, -4.3f - 0.05f, -4.3f);
			Assert.False(rightWalk.isPlaying);
			Assert.True(Play.Find("leftBtn").GetComponent<TweenScale>().enabled);
			Assert.False(Play.Find("rightBtn").GetComponent<TweenScale>().enabled);
			Assert.False(rock.enabled);

			Play.Do("release", "press leftBtn", "wait 0.5", "release");
			float released = shelves.position.x;
			Play.Do("wait 0.4");
			// After release the shelves keep drifting for a short while, still moving 0.4 seconds
			// on, and have stopped 0.6 seconds on.
			Assert.True(shelves.position.x > released && rock.enabled);
			Play.Do("wait 0.2");
			float stopped = shelves.position.x;
			Play.Do("wait 0.5");
			Assert.Equal(stopped, shelves.position.x);
			Assert.False(rock.enabled || Play.Find("leftBtn").GetComponent<AudioSource>().isPlaying);
			Assert.Equal("anim gobj_cat play s203_act_cat_wait", Engine.Lines.Last(l => l.StartsWith("anim gobj_cat")));
			Play.NoErrors();
		}

		[Fact]
		public void ARequestedItemGoesIntoTheTrolleyAnotherMakesTheOpenRequestsPulseAndADropElsewherePutsItBack()
		{
			Open(PlayerType.Mouse);
			Play.Do("wait 6.5");
			Container c = Shop;
			// Cloned because the container writes −1 into a slot once it is filled.
			int[] asked = (int[])c.inAr_requests.Clone();
			int slot = 5, item = Matching(asked[slot]);
			string sprite = c.list_Items[item].GetComponent<UISprite>().spriteName;
			Put(item);
			Assert.True(Play.Logged("sound play s203_pubpick") && Play.Logged("sound play s203_right"));
			Assert.True(Play.Logged("anim gobj_mouse play s203_act_mouse_greet") && Play.Logged("sound play s203_speak_mouse_yes"));
			Assert.Equal(-1, c.inAr_requests[slot]);
			Assert.True(Play.Find("gobj_MarkOnRequestBoard_" + slot).activeSelf);
			// A taken item is hidden on the shelf by a zero scale; an item_N_animation object
			// carries its sprite instead.
			Assert.Equal(Vector3.zero, c.list_Items[item].transform.localScale);
			Assert.Equal(sprite, Play.Find("item_" + item + "_animation").GetComponent<UISprite>().spriteName);

			// The first shelf item whose type no request asked for; First throws if there is none.
			int wrong = Enumerable.Range(0, 60).First(i => !asked.Any(r => c.list_Items[r].in_type == c.list_Items[i].in_type));
			Play.Clear();
			Put(wrong);
			Assert.True(Play.Logged("sound play s203_wrong") && Play.Logged("sound play s203_speak_mouse_no"));
			Assert.True(Play.Logged("anim gobj_mouse play s203_act_mouse_no"));
			for (int i = 0; i < 6; i++)
				Assert.Equal(i != slot, Play.Find("item_" + asked[i] + "_request").GetComponent<TweenScale>().enabled);

			int other = asked[0];
			Vector3 home = c.list_Items[other].transform.localPosition;
			Play.Clear();
			// Dropped at a screen point away from the trolley: the item goes home with no right or
			// wrong sound, and the request stays open.
			Play.Do("drag item" + other + " -300 500", "drop", "wait 0.5");
			Assert.Equal(home, c.list_Items[other].transform.localPosition);
			Assert.False(Play.Logged("sound play s203_right") || Play.Logged("sound play s203_wrong"));
			Assert.Equal(other, c.inAr_requests[0]);
			Play.NoErrors();
		}

		[Fact]
		public void TheSixthRightItemEndsTheRoundTheAnimalLeavesWithTheTrolleyAndThePanelShows()
		{
			Play.Session("floorChoose");
			Play.Do("wait 1");
			Play.EnterFloor(0);
			Play.Do("wait 7");
			Container c = Shop;
			int[] requests = (int[])c.inAr_requests.Clone();
			// The session picks the animal, so the actor is whichever of the four is active;
			// Single throws unless exactly one is.
			GameObject actor = new[] { "gobj_donut", "gobj_rabbit", "gobj_cat", "gobj_mouse" }.Select(Play.Find).Single(g => g.activeSelf);
			Transform trolley = Play.Find("gobj_trolleyBox").transform;
			string animal = actor.name.Substring("gobj_".Length);
			float actorX = actor.transform.localPosition.x, trolleyX = trolley.localPosition.x;
			foreach (int r in requests) Put(r);
			// After the sixth item both arrows are destroyed, so Find gives null.
			Assert.Null(GameObject.Find("leftBtn"));
			Assert.Null(GameObject.Find("rightBtn"));
			Assert.Equal(6, Play.Count("sound play s203_right"));
			// Only five yes lines for six right items: the sixth is followed by the end sound and
			// the bye line.
			Assert.Equal(5, Play.Count("sound play s203_speak_" + animal + "_yes"));
			Play.Do("wait 0.6");
			Assert.True(Play.Logged("sound play s203_end"));
			Assert.True(Play.Logged("sound play s203_speak_" + animal + "_bye"));
			Assert.True(Play.Find("btnPanel").activeSelf);
			Play.Clear();
			Put(0);
			// Items put in after the round ends are ignored.
			Assert.False(Play.Logged("sound play s203_pubpick"));
			Play.Do("wait 5");
			// Animal and trolley have both moved 2500 to the right, to one decimal place, and the
			// panel has slid to y 0.
			Assert.Equal(actorX + 2500, actor.transform.localPosition.x, 1);
			Assert.Equal(trolleyX + 2500, trolley.localPosition.x, 1);
			Assert.Equal(0, Play.Find("btnPanel").transform.localPosition.y, 1);
			Assert.True(Play.Find("mask").activeSelf);

			Play.Do("click go_Return", "wait 1");
			Assert.True(Play.Logged("umeng PageEnd supermarket") && Play.Logged("umeng FinishLevel supermarket"));
			Assert.True(Play.Logged("level load loading"));
			Play.NoErrors();
		}
	}
}
