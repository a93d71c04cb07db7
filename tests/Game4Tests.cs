/*
 * Plays the juice-bar game: choose a colour, drop one or two fruits on the machine mask, turn the
 * handle until the glass fills, add a straw, and hold the drink until it is empty. The helpers
 * mirror those steps, and Round chains them for one colour. Crank and Round read
 * JuiceMgr.Instance().juiceEnable between steps, so the flow adapts to whether the machine has
 * enabled or stopped the handle. Enter passes a seed to EnterBought, and one test picks seed 2 to
 * get a layout that includes a mixed colour.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>game4, the juice bar, on locked floor 3: each test enters it behind the lock.</summary>
	public class Game4Tests
	{
		static Juice Enter(int seed = 1)
		{
			// Floor 3 is entered through the purchase path with the given seed, and 4 s lets the
			// colour items drop in.
			Play.EnterBought(3, seed);
			Play.Do("wait 4");
			return Play.Find("Juice").GetComponent<Juice>();
		}

		static WaterItem Item(int i) { return Play.Find("go_ChoosePanel/grid/item" + i).GetComponent<WaterItem>(); }
		/// <summary>
		/// A collider that is turned off is how the game stops an object from taking clicks, so
		/// this reads as "takes clicks".
		/// </summary>
		static bool On(string name) { return Play.Find(name).GetComponent<Collider>().enabled; }
		static UISprite Water(string glass) { return Play.Find(glass + "/water").GetComponent<UISprite>(); }

		/// <summary>Whether it has a child of that name (Transform.Find would make one on a placeholder).</summary>
		static bool Has(Component parent, string name) { return parent.transform.Cast<Transform>().Any(t => t.name == name); }

		static void Choose(int i) { Play.Do("click go_ChoosePanel/grid/item" + i, "wait 3"); }

		static void Fruit(int slot, string target)
		{
			// For the mask, the drop names it as the target. For a screen point such as "100 100",
			// the drop has an empty target and lets go where the drag ended.
			Play.Do("drag fruit" + slot + "/dragFruit(Clone) " + target, "drop " + (target == "machineMask" ? target : ""), "wait 2");
		}

		/// <summary>Turns the handle clockwise, a quarter turn a drag, until the glass is full (or only a quarter turns).</summary>
		static void Crank(int most = 20)
		{
			// Four points 200 px from 512 384, visited in order by i % 4, so successive drags go
			// round the handle.
			string[] quarter = { "512 584", "712 384", "512 184", "312 384" };
			// The loop stops after `most` drags or as soon as juiceEnable turns false. With most =
			// 2 the glass is only partly filled.
			for (int i = 0; i < most && JuiceMgr.Instance().juiceEnable; i++) Play.Do("drag go_Handle " + quarter[i % 4]);
			// One drop at the end releases the handle after the last drag.
			Play.Do("drop");
		}

		static void Round(int i)
		{
			Choose(i);
			Fruit(0, "machineMask");
			// One fruit is enough when it already enables the handle. A colour that needs two
			// fruits leaves juiceEnable false, so the second fruit goes in.
			if (!JuiceMgr.Instance().juiceEnable) Fruit(1, "machineMask");
			Crank();
			// Straw item3 goes into the glass, the drink is held for 2 s, and the 8 s after
			// release lets the empty glass slide away.
			Play.Do("wait 4", "drag go_DrinkingStrawPanel/grid/item3 glass", "drop glass", "wait 2", "press drink", "wait 2", "release", "wait 8");
		}

		[Fact]
		public void FourDifferentColoursDropInAndAClickTintsTheDrinkAndBringsFruitAndMachine()
		{
			Juice juice = Enter();
			Assert.True(Play.Logged("sound play s206_down"));
			// The four items carry four distinct colour types.
			Assert.Equal(4, Enumerable.Range(0, 4).Select(i => Item(i).ColorType).Distinct().Count());
			Assert.True(On("go_ChoosePanel/grid/item2"));
			// Clearing the log means the next Logged checks see only lines caused by Choose.
			Play.Clear();
			Choose(2);
			Color colour = UIMgr.GetWaterColorWithType(Item(2).ColorType);
			Assert.True(Play.Logged("sound play s206_click1"));
			Assert.Equal(colour, juice.waterStream.color);
			Assert.Equal(colour, Water("go_MachinePanel/glass").color);
			// Once a colour is chosen, the other items stop taking clicks.
			Assert.False(On("go_ChoosePanel/grid/item0"));
			Assert.True(Play.Logged("sound play s206_wooddown"));
			Assert.NotEqual("", Play.Find("fruit0/dragFruit(Clone)").GetComponent<UISprite>().spriteName);
			Assert.True(Play.Find("go_MachinePanel/glass").activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void FruitDropsInOnlyOnTheMaskAndAMixedColourNeedsTwoBeforeTheHandleTurns()
		{
			Enter(2);
			// First throws if no item is orange or pink, so the test depends on seed 2 producing
			// one.
			int mixed = Enumerable.Range(0, 4).First(i => Item(i).ColorType == WATER_COLOR.ORANGE || Item(i).ColorType == WATER_COLOR.PINK);
			Choose(mixed);
			Fruit(0, "100 100");
			// A fruit let go off the mask returns under fruit0.
			Assert.Equal("fruit0", Play.Find("dragFruit(Clone)").transform.parent.name);
			Assert.False(Play.Logged("sound play s206_dropin"));
			Fruit(0, "machineMask");
			Assert.True(Play.Logged("sound play s206_dropin"));
			Assert.True(Play.Logged("anim machineFace trigger putin"));
			// An accepted fruit leaves fruit0 with no children.
			Assert.Empty(Play.Find("fruit0").transform.Cast<Transform>());
			Assert.False(On("go_Handle"));
			Fruit(1, "machineMask");
			Assert.True(On("go_Handle"));
			Play.NoErrors();
		}

		[Fact]
		public void TurningTheHandleFillsTheGlassUntilFullThenTheCopyRisesAndTheStrawsCome()
		{
			Juice juice = Enter();
			Choose(0);
			Fruit(0, "machineMask");
			Fruit(1, "machineMask");
			Crank(2);
			Assert.True(Play.Logged("anim machineFace trigger wait"));
			Assert.False(juice.waterStream.gameObject.activeSelf);
			float some = Water("go_MachinePanel/glass").fillAmount;
			// Two quarter turns give a partial fill between 0.05 and 0.5.
			Assert.InRange(some, 0.05f, 0.5f);
			Crank();
			// A full glass turns the handle's collider off.
			Assert.False(On("go_Handle"));
			// The work sound is counted over both crank calls, at least 30 times in all.
			Assert.True(Play.Count("sound play s206_work2") >= 30);
			Play.Do("wait 4");
			Transform copy = juice.transform.Find("glass");
			Assert.Equal(1f, Water("Juice/glass").fillAmount);
			Assert.Equal(0.8f, copy.localScale.x, 3);
			// The copy in Juice is drawn at 0.8 scale and 200 units above the machine's glass.
			Assert.Equal(200f, copy.localPosition.y - Play.Find("go_MachinePanel/glass").transform.localPosition.y, 1);
			// Two wood sounds: one from choosing the colour, one from the straws coming in.
			Assert.Equal(2, Play.Count("sound play s206_wooddown"));
			Play.NoErrors();
		}

		[Fact]
		public void AStrawOrMuddlerGoesIntoTheGlassOnlyAndTheDrinkComes()
		{
			Enter();
			Choose(0);
			Fruit(0, "machineMask");
			Fruit(1, "machineMask");
			Crank();
			// Straw item4 dropped at 200 200 misses the glass, so no drinkingStraw child is added.
			Play.Do("wait 4", "drag go_DrinkingStrawPanel/grid/item4 200 200", "drop");
			Assert.False(Has(Play.Find("Juice/glass").transform, "drinkingStraw"));
			Play.Do("drag go_DrinkingStrawPanel/grid/item0 glass", "drop glass");
			// Tool item0 goes in as a child named muddler and plays its animation.
			Assert.True(Has(Play.Find("Juice/glass").transform, "muddler"));
			Assert.True(Play.Logged("anim ani play muddler"));
			Play.Do("drag go_DrinkingStrawPanel/grid/item4 glass", "drop glass", "wait 2");
			Assert.True(Play.Find("glass/drinkingStraw/drink").activeSelf);
			// One sound per tool that went into the glass.
			Assert.Equal(2, Play.Count("sound play s206_mixbar"));
			// The straw stays available in the panel after use.
			Assert.True(Play.Find("go_DrinkingStrawPanel/grid/item4").activeSelf);
			Play.Do("wait 5");
			Assert.True(Play.Logged("anim drink play drinkTip"));
			Play.NoErrors();
		}

		[Fact]
		public void HoldingTheDrinkDrainsTheGlassAndOnceEmptyTheColourIsDoneAndTheGlassGone()
		{
			Juice juice = Enter();
			Choose(1);
			Fruit(0, "machineMask");
			Fruit(1, "machineMask");
			Crank();
			// The drink is held for only half a second before release.
			Play.Do("wait 4", "drag go_DrinkingStrawPanel/grid/item3 glass", "drop glass", "wait 2", "press drink", "wait 0.5", "release");
			Assert.True(Play.Logged("sound play s206_drink1"));
			Assert.True(Play.Logged("sound stop s206_drink2"));
			float left = Water("Juice/glass").fillAmount;
			Play.Do("wait 1");
			// The level does not change after release, so the glass drains only while the drink is
			// held.
			Assert.Equal(left, Water("Juice/glass").fillAmount);
			Assert.InRange(left, 0.3f, 0.9f);
			// The rest is drunk, and the 8 s lets the empty glass slide away.
			Play.Do("press drink", "wait 2", "release", "wait 8");
			Assert.True(Play.Logged("sound play s206_drinkover"));
			// The speech sound name is built from the session's player type in lower case.
			Assert.True(Play.Logged("sound play s206_speak_" + MainGameMgr.Instance().playerType.ToString().ToLower() + "_drink"));
			Assert.True(Item(1).Compelete);
			Assert.True(Item(1).compeleteImage.gameObject.activeSelf);
			Assert.True(On("go_ChoosePanel/grid/item0"));
			// The finished colour stays closed while the other colours take clicks again.
			Assert.False(On("go_ChoosePanel/grid/item1"));
			// The drunk glass's copy goes when the glass has slid away.
			Assert.False(Has(juice, "glass"));
			Play.NoErrors();
		}

		[Fact]
		public void FourDrinksOfFourColoursEndWithTheCheerAndTheReplayPanel()
		{
			Juice juice = Enter();
			// One full round for each of the four colours, in order 0 to 3.
			for (int i = 0; i < 4; i++) Round(i);
			Assert.Equal(4, Play.Count("sound play s206_drinkover"));
			Assert.All(Enumerable.Range(0, 4), i => Assert.True(Item(i).Compelete));
			Play.Do("wait 5");
			Assert.True(Play.Logged("sound play pub_speak_" + MainGameMgr.Instance().playerType.ToString().ToLower() + "_cheer"));
			Assert.True(juice.btnPanel.gameObject.activeSelf);
			Assert.True(juice.btnPanel.mask.gameObject.activeSelf);
			// The replay panel has slid to local y 0, compared to one decimal place.
			Assert.Equal(0, juice.btnPanel.transform.localPosition.y, 1);
			Play.Do("click go_Return", "wait 1");
			// Return leads to loading the loading level.
			Assert.True(Play.Logged("level load loading"));
			Play.NoErrors();
		}

		[Fact]
		public void TheHintHandPulsesAtAColourStopsOnAClickAndShowsTheFruitsWay()
		{
			Juice juice = Enter();
			Assert.NotNull(juice.handTip.currentHand);
			// At the start the hint hand is of type Scale.
			Assert.Equal(HandTipType.Scale, juice.handTip.currentHand.tipType);
			Choose(0);
			Assert.False(Has(juice.handTip, "hand(Clone)"));
			Play.Do("wait 1.5");
			// 1.5 s after the click a Move hint appears, and by 3 s its hand is gone.
			Assert.Equal(HandTipType.Move, juice.handTip.currentHand.tipType);
			Play.Do("wait 1.5");
			Assert.False(Has(juice.handTip, "hand(Clone)"));
			Play.NoErrors();
		}
	}
}
