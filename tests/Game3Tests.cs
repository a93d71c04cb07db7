/*
 * Drives the vending-machine game through the Play harness, from entering the paid floor to the
 * third purchase. Enter, Stock and Price have to run in that order. Stocking fills all nine slots
 * and brings in the money list. Pricing drags from that list. Buying needs priced slots that take
 * clicks. Each step is followed by a wait long enough for the game's tweens to finish, and the
 * checks read logged sound and animation lines through Play.Count and Play.Logged, plus component
 * state found by object name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>game3, the vending machine, behind the lock of floor 2: stock it, price it, buy three times.</summary>
	public class Game3Tests
	{
		static void Enter()
		{
			// Enters floor 2 through the purchase path, then waits 3 s so the goods list is ready
			// to drag from.
			Play.EnterBought(2);
			Play.Do("wait 3");
		}

		static void Stock()
		{
			// Targets S0 through S8 in turn, so a slot that is already filled gets a refused drop
			// rather than a second good. The closing 4 s lets the price list come in.
			for (int i = 0; i < 9; i++) Play.Do("drag dragItem machineSurfaceS" + i + "/ItemPos", "drop machineSurfaceS" + i + "/ItemPos");
			Play.Do("wait 4");
		}

		/// <summary>The price tags come in order 1..12: slot i costs i+1.</summary>
		static void Price()
		{
			// Each drag from dragMoney places the next tag in order, so slot 6 ends up priced 7
			// and slot 8 priced 9.
			for (int i = 0; i < 9; i++) Play.Do("drag dragMoney machineSurfaceS" + i + "/pricePos", "drop machineSurfaceS" + i + "/pricePos");
			Play.Do("wait 3");
		}

		static MachineSurface Slot(int i) { return Play.Find("machineSurfaceS" + i).GetComponent<MachineSurface>(); }
		static string Purse() { return Play.Find("bagIcon").GetComponent<UISprite>().spriteName; }
		/// <summary>
		/// Value 1 maps to cashItemS0 and 5 maps to cashItemS1. Any other value, such as 10, maps
		/// to cashItemS2.
		/// </summary>
		static string Cash(int value) { return "click cashItemS" + (value == 1 ? 0 : value == 5 ? 1 : 2); }

		static void Buy(int slot, params int[] cash)
		{
			// The 1 s after the slot click lets the purse open before any cash is clicked.
			Play.Do("click machineSurfaceS" + slot, "wait 1");
			// The 3 s after each piece lets it finish going in, because a piece clicked while
			// another is still going in is not taken.
			foreach (int c in cash) Play.Do(Cash(c), "wait 3");
			// The closing 7 s covers the change and the goods coming out, so the next Buy starts
			// on an idle machine.
			Play.Do("wait 7");
		}

		[Fact]
		public void StockingFillsEachSlotWithOneOfTwelveShuffledGoodsThenThePriceListComesIn()
		{
			Enter();
			string[] goods = Play.Find("ItemListGrid").GetComponentsInChildren<DragItem>().Select(d => d.icon.spriteName).ToArray();
			// The empty-name filter drops list entries without an icon, so exactly twelve distinct
			// goods must remain.
			Assert.Equal(12, goods.Where(g => g != "").Distinct().Count());
			// A drop away from a slot puts the goods back in the list.
			Play.Do("drag dragItem 600 100", "drop");
			Assert.Equal(Vector3.zero, Play.Find("dragItem").transform.localPosition);
			Assert.True(Slot(0).EmptyItem);
			Assert.Equal(0, Play.Count("sound play h9_shiwu"));
			// A filled slot's collider is off: a second good dropped on it is refused and goes back.
			Play.Do("drag dragItem machineSurfaceS0/ItemPos", "drop machineSurfaceS0/ItemPos", "drag dragItem machineSurfaceS0/ItemPos", "drop machineSurfaceS0/ItemPos", "drop");
			Assert.True(Play.Logged("machineSurfaceS0/ItemPos does not take the tap (its collider is off)"));
			// Only the first, accepted drop on S0 played the sound.
			Assert.Equal(1, Play.Count("sound play h9_shiwu"));
			Stock();
			// Nine in all: the earlier S0 drop plus eight from Stock, because Stock's own drop on
			// S0 is refused.
			Assert.Equal(9, Play.Count("sound play h9_shiwu"));
			for (int i = 0; i < 9; i++)
			{
				MachineSurface ms = Slot(i);
				string[] shown = ms.itemPos.GetComponentInChildren<MultiItem>().iconS.Select(s => s.spriteName).ToArray();
				// The MultiItem under a slot shows three copies of that slot's goods sprite.
				Assert.Equal(3, shown.Count(s => s == UIMgr.GetShopItemSpriteNameWithType(ms.ItemType)));
				Assert.False(ms.EmptyItem);
			}
			Assert.False(Play.Find("go_DragItemList").activeSelf);
			Assert.True(Play.Find("go_MoneyList").activeSelf);
			// The money list has slid in to local y 0.
			Assert.Equal(0f, Play.Find("go_MoneyList").transform.localPosition.y);
			Play.NoErrors();
		}

		[Fact]
		public void PricingEverySlotOpensTheMachineForBuying()
		{
			Enter();
			Stock();
			Price();
			for (int i = 0; i < 9; i++)
			{
				Assert.Equal(i + 1, Slot(i).Price);
				Assert.Equal(UIMgr.GetPriceSpriteNameWithValue(i + 1), Slot(i).pricePos.transform.GetChild(0).GetComponent<UISprite>().spriteName);
				// A priced slot is hit by the UI camera, so it takes clicks.
				Assert.True(UICamera.IsHit(Slot(i).gameObject));
			}
			// The sound plays once for the whole price list, not once per slot.
			Assert.Equal(1, Play.Count("sound play h9_jiaqianwancheng"));
			Assert.True(Play.Logged("anim lightAnimator trigger run"));
			Play.NoErrors();
		}

		[Fact]
		public void BuyingPaysExactlyOrOverWithChangeToTheBagAndTheHandTakesTheGoods()
		{
			Enter();
			Stock();
			Price();
			// Exact: the coin 1 for slot 0.
			Play.Do("click machineSurfaceS0", "wait 1");
			// Clicking a priced slot changes the bag icon sprite and plays the bag sound once.
			Assert.Equal("h9_purse2", Purse());
			Assert.Equal(1, Play.Count("sound play h9_qianbao"));
			Play.Do(Cash(1), "wait 10");
			Assert.Equal(1, Play.Count("sound play h9_touyingbi"));
			Assert.Equal(1, Play.Count("sound play h9_chushiwu"));
			Assert.Equal(0, Play.Count("sound play h9_zhaoling"));
			Assert.Equal("h9_purse1", Purse());
			// currentCompelete counts finished purchases: 1 after the exact payment.
			Assert.Equal(1, VendingMachineMgr.Instance().currentCompelete);
			// Over: the note 10 for slot 6 (price 7) gives three coins back, which go to the bag.
			Play.Do("click machineSurfaceS6", "wait 1", Cash(10), "wait 3");
			GameObject change = Play.Find("getItemAni").GetComponent<GetItemAniEvent>().items;
			Assert.Equal(new[] { "h9_money3", "h9_money3", "h9_money3" }, change.GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
			Play.Do("wait 7");
			Assert.Equal(1, Play.Count("sound play h9_touzhibi"));
			Assert.Equal(1, Play.Count("sound play h9_zhaoling"));
			Assert.Equal(2, Play.Count("sound play h9_chushiwu"));
			// After the animation the change object has been destroyed, and Unity's overloaded ==
			// reports a destroyed object as null.
			Assert.True(change == null);
			Assert.Equal(2, VendingMachineMgr.Instance().currentCompelete);
			// After two purchases, an unbought slot still takes clicks.
			Assert.True(UICamera.IsHit(Slot(8).gameObject));
			Play.NoErrors();
		}

		[Fact]
		public void CashCountsOnlyForAChosenSlotAndOnePieceAtATime()
		{
			Enter();
			Stock();
			Price();
			// With no slot chosen, the note is ignored and no insert sound plays.
			Play.Do(Cash(10), "wait 3");
			Assert.Equal(0, Play.Count("sound play h9_touzhibi"));
			// Slot 8 costs 9: a second note while the first is still going in is not taken; 5 + 5 is.
			Play.Do("click machineSurfaceS8", "wait 1", Cash(5), Cash(5), "wait 3");
			Assert.Equal(1, Play.Count("sound play h9_touzhibi"));
			// While a payment is in progress, other slots do not take clicks.
			Assert.False(UICamera.IsHit(Slot(0).gameObject));
			Assert.Equal(0, Play.Count("sound play h9_chushiwu"));
			// A third five makes 10 against a price of 9, which pays the slot and gives one change
			// sound.
			Play.Do(Cash(5), "wait 10");
			Assert.Equal(2, Play.Count("sound play h9_touzhibi"));
			Assert.Equal(1, Play.Count("sound play h9_zhaoling"));
			Assert.Equal(1, VendingMachineMgr.Instance().currentCompelete);
			Play.NoErrors();
		}

		[Fact]
		public void TheThirdPurchaseEndsTheGameWithTheCheerAndTheReplayPanel()
		{
			Enter();
			Stock();
			Price();
			Buy(0, 1);
			Buy(6, 10);
			// After two purchases the replay panel is still hidden.
			Assert.False(Play.Find("btnPanel").activeSelf);
			// Slot 4 costs 5 and is paid exactly with one five, making the third purchase.
			Buy(4, 5);
			Play.Do("wait 5");
			GameOverPlayerController player = Play.Find("tp_PlayerPos").GetComponentInChildren<GameOverPlayerController>();
			Assert.True(player.itemS[1].activeSelf);
			Assert.True(Play.Logged("sound play pub_speak_donut_cheer"));
			Assert.True(Play.Find("btnPanel").activeSelf);
			Assert.True(Play.Find("btnPanel/mask").activeSelf);
			// The replay panel has slid to local y 0, compared to one decimal place.
			Assert.Equal(0, Play.Find("btnPanel").transform.localPosition.y, 1);
			Play.NoErrors();
		}
	}
}
